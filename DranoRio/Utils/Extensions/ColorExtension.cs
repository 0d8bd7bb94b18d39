using System.Drawing;

namespace DranoRio.Utils.Extensions
{
    public static class ColorExtension
    {
        /// <summary>
        /// "#rrggbb", the form ToColor reads back; alpha is not written.
        /// </summary>
        public static string ToHex(this Color color)
        {
            return $"#{color.R:x2}{color.G:x2}{color.B:x2}";
        }
    }
}
