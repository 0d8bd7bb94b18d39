// Stands in for Mono.Android's Android.Graphics.Color: an ARGB value.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public static Color Transparent => new Color(0);

        public static implicit operator int(Color color) => color._argb;

        /// <summary>
        /// Reads "#RRGGBB" (opaque) or "#AARRGGBB".
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Android also takes colour names such as "red" or "gray"; this stub throws
            // ArgumentException for them.
            if (colorString == null || colorString.Length < 7 || colorString[0] != '#'
                || !uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value))
            {
                throw new ArgumentException("Unknown color: " + colorString);
            }

            if (colorString.Length == 7)
            {
                return new Color(unchecked((int)(value | 0xFF000000)));
            }
            if (colorString.Length == 9)
            {
                return new Color(unchecked((int)value));
            }
            throw new ArgumentException("Unknown color: " + colorString);
        }
    }
}
