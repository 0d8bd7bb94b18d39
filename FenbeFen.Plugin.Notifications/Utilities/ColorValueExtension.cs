/*
 * Returns the hex color on a Styles member's ColorValueAttribute, or the member's name when it has
 * none.
 */
namespace FenbeFen.Plugin.Notifications.Utilities {
    using System.Linq;
    using FenbeFen.Plugin.Notifications.Enums;
    using FenbeFen.Plugin.Notifications.Utilities.Attributes;

    /// <summary>Extension for Colors.</summary>
    public static class ColorValueExtension {
        /// <summary>Gets the color value from style using HexValue.</summary>
        ///
        /// <param name="value">The style.</param>
        ///
        /// <returns>Returns HexValue.</returns>
        public static string GetColorValue(this Styles value) {
            // Fallback result: the member name, such as "Warning".
            var result = value.ToString();

            // Reflection looks up the enum field whose name matches this value and reads its
            // ColorValue attributes.
            var attributes = value.GetType()
                .GetField(value.ToString())
                .GetCustomAttributes(typeof(ColorValueAttribute), false)
                            as ColorValueAttribute[];
            if (attributes.Any()) {
                // Takes the first attribute; Styles.Success yields "#5cb85c".
                result = attributes.First().HexValue;
            }

            return result;
        }
    }
}
