namespace FenbeFen.Plugin.Notifications.Base {
    using FenbeFen.Plugin.Notifications.Enums;

    /// <summary>Base notification.</summary>
    public abstract class BaseNotification : INotification {
        /// <summary>Gets the content hash of Title and SubTitle.</summary>
        ///
        /// <value>Hash of Title and SubTitel.</value>
        public int ContentHash { get; protected set; }

        /// <summary>Gets the type of the notification service.</summary>
        ///
        /// <value>The type of the notification service.</value>
        public Service ServiceType { get; protected set; }

        /// <summary>Gets visible in.</summary>
        ///
        /// <value>The notification should be displayed at viewmodel or application level?
        /// </value>
        public Container VisibleIn { get; protected set; }

        /// <summary>Gets a value indicating whether this object is shown.</summary>
        ///
        /// <value>true if this object is shown, false if not.</value>
        public abstract bool IsShown { get; }

        /// <summary>Determines if we can equal.</summary>
        ///
        /// <param name="hash">The content hash to compare to.</param>
        /// <param name="service">The service type to compare to.</param>
        ///
        /// <returns>true if we can equal, false if not.</returns>
        public bool IsEqual(
            int hash,
            Service service) => hash == this.ContentHash
                && service == this.ServiceType
            ;

        /// <summary>Determines if we can equal.</summary>
        ///
        /// <param name="compare">The INotification to compare to.</param>
        ///
        /// <returns>true if we can equal, false if not.</returns>
        public abstract bool IsEqual(
            INotification compare
            );

        /// <summary>Dismisses this notification if shown.</summary>
        public abstract void Dismiss();
    }
}
