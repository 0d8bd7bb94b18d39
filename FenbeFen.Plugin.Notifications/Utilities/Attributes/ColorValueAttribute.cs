namespace FenbeFen.Plugin.Notifications.Utilities.Attributes {
    using System;

    /// <summary>Defines color values and HexValue of a Style Binding</summary>
    public class ColorValueAttribute : Attribute {
        /// <summary>Gets the hexadecimal RGB-Value of style.</summary>
        ///
        /// <value>HexValue</value>
        public string HexValue { get; private set; }

        /// <summary>Default constructor, requires HexValue.</summary>
        ///
        /// <param name="value">The HexValue.</param>
        public ColorValueAttribute(string value) {
            // The value is stored as given, with no format check, and is returned unchanged by
            // GetColorValue.
            this.HexValue = value;
        }
    }
}
