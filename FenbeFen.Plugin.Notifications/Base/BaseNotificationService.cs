namespace FenbeFen.Plugin.Notifications.Base {
    using FenbeFen.Plugin.Notifications.Enums;
    using System;
    using System.Linq;

    /// <summary>Base notification service.</summary>
    public abstract class BaseNotificationService : INotificationService {
        /// <summary>Gets the previous notification.</summary>
        ///
        /// <value>The previous notification.</value>
        protected INotification LastNotification {
            get;
            set;
        }

        /// <summary>Gets a value indicating whether the is notification visible.</summary>
        ///
        /// <value>true if is notification visible, false if not.</value>
        public bool IsNotificationVisible {
            get {
                // A banner closed by timeout or by the user reports IsShown false, so every check
                // here treats it as gone even while LastNotification still holds it.
                return LastNotification?.IsShown ?? false;
            }
        }

        /// <summary>Builds and shows a notification to the end user.</summary>
        ///
        /// <param name="title">This is the title of the notification.</param>
        /// <param name="subtitle">This is the subtitle of the notification.</param>
        /// <param name="style">This is the type of the message.</param>
        /// <param name="canUserDismiss">If set to true, the user can dismiss the notification,
        /// otherwise not.</param>
        /// <param name="duration">The duration in seconds the message will be visible.</param>
        /// <param name="position">This is the position of the notification. The default value from
        /// Enum.Position is Position.BOTTOM.</param>
        /// <param name="container">This is the container of the notification. The default value
        /// from Enum.Container is Container.VIEWMODEL.</param>
        /// <param name="service">This is the service type for this notification.
        /// For more information please read the README.md. The default value from Enum.Service is
        /// Service.CUSTOM.</param>
        public void Show(
            string title,
            string subtitle = null,
            Styles style = Enums.Styles.INFORMATION,
            Service service = Enums.Service.CUSTOM,
            bool canUserDismiss = true,
            int duration = 4,
            Position position = Position.BOTTOM,
            Container container = Container.VIEWMODEL
            ) {
            // The hash joins title and subtitle, so a null subtitle adds nothing; "AB" with null
            // and "A" with "B" give the same hash and count as a repeat.
            int hash = string.Format("{0}{1}", title, subtitle)
                .GetHashCode();
            // A repeat of the banner already on screen with the same service is dropped, so it is
            // neither reshown nor its duration restarted.
            if (IsNotificationVisible
                && LastNotification.IsEqual(hash, service)) {
                return;
            }

            // Only one banner is kept at a time: the old one is closed before the new one is
            // built, so LastNotification never points at a banner that is no longer tracked.
            if (IsNotificationVisible) {
                this.Dismiss();
            }

            // Whatever BuildAndShow returns becomes the tracked banner; if it returns null,
            // nothing counts as visible afterwards.
            this.LastNotification = this.BuildAndShow(
                title,
                subtitle,
                style,
                service,
                canUserDismiss,
                duration,
                position,
                container
                );
        }

        /// <summary>
        /// Dismisses the last shown notification with a certain service type.
        /// </summary>
        /// <param name="service">The notification service type of the current notification.
        /// </param>
        public void Dismiss(
            Service service = Service.ALL
            ) {
            // Nothing visible means nothing to match against; this also keeps the LastNotification
            // reads below from hitting null.
            if (!IsNotificationVisible) {
                return;
            }

            // Service.ALL matches any banner, so the parameterless call closes whatever is on
            // screen.
            if (LastNotification.ServiceType == service
                || service == Service.ALL) {
                this.Dismiss();
            }
        }

        /// <summary>
        /// Dismisses the last shown notification which is shown on a certain container.
        /// </summary>
        /// <param name="visibleIn">The container of the current notification.
        /// </param>
        public void Dismiss(
            Container visibleIn
            ) {
            if (!IsNotificationVisible) {
                return;
            }

            // A VIEWMODEL dismiss leaves an APPLICATION banner open, and the reverse.
            if (LastNotification.VisibleIn == visibleIn) {
                this.Dismiss();
            }
        }

        /// <summary>
        /// Dismisses the notification if it equals the current shown one
        /// </summary>
        /// <param name="banner">The notification to compare.</param>
        public void Dismiss(
            INotification banner
            ) {
            if (!IsNotificationVisible) {
                return;
            }

            // The comparison rule belongs to the shown banner's own IsEqual, not to the
            // argument's.
            if (LastNotification.IsEqual(banner)) {
                this.Dismiss();
            }
        }

        /// <summary>
        /// Dismisses the notification if shown, always sets LastNotification to null.
        /// After doing this we can say, that we have no (visible) notification.
        /// </summary>
        private void Dismiss() {
            // The field is cleared even when closing fails to hide anything, so the service always
            // ends with no tracked banner.
            LastNotification?.Dismiss();

            LastNotification = null;
        }

        /// <summary>
        /// Builds and shows the notification.
        /// Implementation depends on your notification style.
        /// </summary>
        ///
        /// <param name="title">This is the title of the notification.</param>
        /// <param name="subtitle">This is the subtitle of the notification.</param>
        /// <param name="style">This is the style of the notification.
        /// For more information please read the README.md.</param>
        /// <param name="service">This is the notification service type of the notification.
        /// For more information please read the README.md.</param>
        /// <param name="canUserDismiss">If set to true, the host gets the closebutton.</param>
        /// <param name="duration">
        /// This is the duration how long the notification should be visible.
        /// </param>
        /// <param name="position">This is the position of the notification.</param>
        /// <param name="container">This is the container of the notification.</param>
        protected abstract INotification BuildAndShow(
            string title,
            string subtitle,
            Styles style,
            Service service,
            bool canUserDismiss,
            int duration,
            Position position,
            Container container
        );
    }
}
