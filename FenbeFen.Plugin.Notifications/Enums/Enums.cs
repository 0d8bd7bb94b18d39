namespace FenbeFen.Plugin.Notifications.Enums {
    using FenbeFen.Plugin.Notifications.Utilities.Attributes;

    /// <summary>Styles.</summary>
    public enum Styles {
        /// <summary>An Enum constant representing the danger option.</summary>
        [ColorValue("#d9534f")]
        Error = 0,
        /// <summary>An Enum constant representing the information option.</summary>
        [ColorValue("#8ab2d4")]
        INFORMATION = 1,
        /// <summary>An Enum constant representing the success option.</summary>
        [ColorValue("#5cb85c")]
        Success = 3,
        /// <summary>An Enum constant representing the warning option.</summary>
        [ColorValue("#f0ad4e")]
        Warning = 4,
        /// <summary>An Enum constant representing the neutral option.</summary>
        [ColorValue("#777777")]
        Neutral = 5
    }

    /// <summary>Service types.</summary>
    public enum Service {
        /// <summary>An Enum constant representing the network option.</summary>
        NETWORK,
        /// <summary>An Enum constant representing the camera option.</summary>
        CAMERA,
        /// <summary>An Enum constant representing the location option.</summary>
        LOCATION,
        /// <summary>An Enum constant representing the server option.</summary>
        SERVER,
        /// <summary>An Enum constant representing the custom option.</summary>
        CUSTOM,
        /// <summary>An Enum constant representing all option.</summary>
        ALL,
        /// <summary>An Enum constant representing the MvvmCross option.</summary>
        MvvmCross,
        /// <summary>An Enum constant representing the in-app banner option.</summary>
        InAppBanner
    }

    /// <summary>Position where notifications should be displayed.</summary>
    public enum Position {
        /// <summary>An Enum constant representing the bottom option.</summary>
        BOTTOM,
        /// <summary>An Enum constant representing the top option.</summary>
        TOP
    }

    /// <summary>Contains where notifications should be displayed.</summary>
    public enum Container {
        /// <summary>The notification will be shown only in the current viewmodel.</summary>
        VIEWMODEL,
        /// <summary>The notification will work over the whole application.</summary>
        APPLICATION
    }
}
