namespace FenbeFen.Plugin.Notifications {
    using FenbeFen.Plugin.Notifications.Enums;

    /// <summary>Notification server interface.</summary>
    public interface INotificationService {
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
        void Show(
            string title,
            string subtitle = null,
            Styles style = Styles.INFORMATION,
            Service service = Service.CUSTOM,
            bool canUserDismiss = true,
            int duration = 4,
            Position position = Position.BOTTOM,
            Container container = Container.VIEWMODEL
         );

        /// <summary>
        /// Dismisses the last shown notification with a certain service type.
        /// </summary>
        /// <param name="type">The notification service type of the current notification.
        /// </param>
        void Dismiss(Service type = Service.ALL);

        /// <summary>
        /// Dismisses the last shown notification which is shown on a certain container.
        /// </summary>
        /// <param name="visibleIn">The container of the current notification.
        /// </param>
        void Dismiss(
            Container visibleIn
            );

        /// <summary>
        /// Dismisses the notification if it equals the current shown one
        /// </summary>
        /// <param name="banner">The notification to compare.</param>
        void Dismiss(INotification banner);
    }
}
