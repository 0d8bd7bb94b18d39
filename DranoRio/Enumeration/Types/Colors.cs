/*
 * A fixed set of named colours, each holding a six-digit hex code. The private constructor means
 * only these static instances exist. ToSharedColor turns the code into a System.Drawing.Color
 * through the ToColor string extension. ToString adds the leading '#' for places that take hex
 * text.
 */
using DranoRio.Utils.Extensions;
using System.Drawing;

namespace DranoRio.Enumeration.Types
{
    public sealed class Colors
    {
        public static readonly Colors BLUE = new Colors(1, "4d9ac6");
        public static readonly Colors GREEN = new Colors(2, "94c11f");
        public static readonly Colors TEXT_DEFAULT = new Colors(3, "353535");
        public static readonly Colors ERROR = new Colors(4, "d9534f");
        public static readonly Colors WARNING = new Colors(5, "f0ad4e");
        public static readonly Colors SUCCESS = new Colors(6, "5cb85c");
        public static readonly Colors INFO = new Colors(7, "8ab2d4");
        public static readonly Colors BACKGROUND = new Colors(7, "f3f3f6");
        public static readonly Colors DISABLED = new Colors(8, "aaaaac");
        public static readonly Colors FAVOURITE = new Colors(8, "DE7097");

        private readonly string code;
        private readonly int value;

        private Colors(int value, string code)
        {
            this.code = code;
            this.value = value;
        }

        public Color ToSharedColor()
        {
            return code.ToColor();
        }

        /// <summary>
        /// The stored code has no '#', so it is prefixed here; for example, BLUE.ToString() returns
        /// "#4d9ac6".
        /// </summary>
        public override string ToString()
        {
            return $"#{code}";
        }
    }
}
