namespace FenbeFen.Plugin.Notifications {
    using FenbeFen.Plugin.Notifications.Enums;

    /// <summary>Interface describes a notification / banner.</summary>
    public interface INotification {
        /// <summary>Gets the type of the notification service.</summary>
        ///
        /// <value>The type of the notification service.</value>
        Service ServiceType { get; }

        /// <summary>Gets visible in.</summary>
        ///
        /// <value>The notification should be displayed at viewmodel or application level?
        /// </value>
        Container VisibleIn { get; }

        /// <summary>Gets a value indicating whether the is shown.</summary>
        ///
        /// <value>true if is shown, false if not.</value>
        bool IsShown { get; }

        /// <summary>Determines if we can equal.</summary>
        ///
        /// <param name="hash">The content hash to compare to the current visible
        /// notification.</param>
        /// <param name="service">The service type to compare to the current visible
        /// notification.</param>
        ///
        /// <returns>true if we can equal, false if not.</returns>
        bool IsEqual(
            int hash,
            Service service
            );

        /// <summary>Determines if we can equal.</summary>
        ///
        /// <param name="compare">The INotification to compare to.</param>
        ///
        /// <returns>true if we can equal, false if not.</returns>
        bool IsEqual(
            INotification compare
            );

        /// <summary>Dismisses this notification if shown.</summary>
        void Dismiss();
    }
}
