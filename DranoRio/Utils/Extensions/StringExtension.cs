using System.Drawing;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using MvvmCross;
using MvvmCross.Localization;

namespace DranoRio.Utils.Extensions
{
    public static class StringExtension
    {
        /// <summary>
        /// Looks the key up through the registered text provider: containing is the namespace key
        /// and source the type key, as a view model's TextSource passes them. Format arguments are
        /// applied only when given.
        /// </summary>
        public static string Localize(this string key, string containing = "", string source = "", params object[] args)
        {
            var textProvider = Mvx.IoCProvider.Resolve<IMvxTextProvider>();

            return args.Length > 0
                ? textProvider.GetText(containing, source, key, args)
                : textProvider.GetText(containing, source, key);
        }

        /// <summary>
        /// The same lookup as a plain static method, so files importing this class with
        /// "using static" can call Localize(key, ...) by its simple name.
        /// </summary>
        public static string Localize(string key, string containing = "", string source = "")
        {
            return key.Localize(containing, source);
        }

        /// <summary>
        /// Looks the key up among the texts of the view model the bundle names.
        /// </summary>
        public static string Localize(this string key, LocalizationBundle bundle, params object[] args)
        {
            return key.Localize(string.Empty, bundle.ToString(), args);
        }

        /// <summary>
        /// Reads "rrggbb" or "aarrggbb" hex digits, with or without a leading '#'; six digits give
        /// an opaque colour.
        /// </summary>
        public static Color ToColor(this string hex)
        {
            var digits = hex.TrimStart('#');
            var argb = int.Parse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture);

            if (digits.Length == 6)
                argb |= unchecked((int)0xFF000000);

            return Color.FromArgb(argb);
        }

        /// <summary>
        /// Lower-case ASCII letters and digits joined by single hyphens; accents are dropped.
        /// </summary>
        public static string GenerateSlug(this string text)
        {
            var builder = new StringBuilder();

            foreach (var c in text.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    builder.Append(c);
            }

            return Regex.Replace(builder.ToString().ToLowerInvariant(), "[^a-z0-9]+", "-").Trim('-');
        }
    }
}
