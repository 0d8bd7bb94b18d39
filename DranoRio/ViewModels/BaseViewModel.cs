/*
 * Common base for the app's view models, supplying analytics, notification and branding services,
 * a busy flag, localized text binders and a close command. While its view is shown it listens for
 * connectivity changes, reloads the branding and records a page view. When the view goes away it
 * unsubscribes and dismisses notifications. The branding is kept in a static field, so every view
 * model sees the last value any of them set.
 */
using FenbeFen.Plugin.Matomo;
using FenbeFen.Plugin.Notifications;
using FenbeFen.Plugin.Notifications.Enums;
using DranoRio.Models.Entities.Account;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Extensions;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Localization;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Reflection;
using Xamarin.Essentials;
using Style = FenbeFen.Plugin.Notifications.Enums.Styles;

namespace DranoRio.ViewModels
{
    public abstract class BaseViewModel : MvxNavigationViewModel
    {
        private bool _isBusy;
        /// <summary>
        /// Static, so one value is shared by all view models; the Branding getter fills it lazily
        /// from the branding service.
        /// </summary>
        private static Models.Entities.Account.Branding _branding;

        protected IMatomo AnalyticsService { get; }
        protected INotificationService NotificationService { get; }
        protected IBrandingService BrandingService { get; }

        /// <summary>
        /// Resolves all dependencies from the MvvmCross container; BrandingService is assigned only
        /// in this constructor, not in the four-argument one.
        /// </summary>
        protected BaseViewModel() : this(
            Mvx.IoCProvider.Resolve<IMvxLogProvider>(),
            Mvx.IoCProvider.Resolve<IMvxNavigationService>(),
            Mvx.IoCProvider.Resolve<IMatomo>(),
            Mvx.IoCProvider.Resolve<INotificationService>())
        {
            BrandingService = Mvx.IoCProvider.Resolve<IBrandingService>();
        }

        protected BaseViewModel(
            IMvxLogProvider logProvider, 
            IMvxNavigationService navigationService, 
            IMatomo analyticsService,
            INotificationService notificationService) : base(logProvider, navigationService)
        {
            AnalyticsService = analyticsService;
            NotificationService = notificationService;
        }

        public virtual bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }

        public virtual Models.Entities.Account.Branding Branding
        {
            get
            {
                // Only a read with no cached value asks the service. Later reads return the shared
                // cached value even if the service's Current changes, until ReloadBranding or the
                // setter replaces it.
                if (_branding == null) _branding = BrandingService.Current;
                return _branding;
            }
            set
            {
                _branding = value;
                RaisePropertyChanged(() => Branding);
            }
        }

        public bool IsNetworkRequired { get; protected set; }

        /// <summary>
        /// A new binder is built on each read, keyed by this type's name without generic arity;
        /// SharedTextSource uses an empty type name instead.
        /// </summary>
        public IMvxLanguageBinder TextSource => 
            new MvxLanguageBinder(string.Empty, GetType().GetNameWithoutGenericArity());
        public IMvxLanguageBinder SharedTextSource => 
            new MvxLanguageBinder(string.Empty, string.Empty);

        public virtual IMvxAsyncCommand CloseCommand => 
            new MvxAsyncCommand(async () => await NavigationService.Close(this));

        protected virtual void OnNetworkStatusChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // View models that leave IsNetworkRequired false ignore connectivity changes.
            if (!IsNetworkRequired) return;

            if (e.NetworkAccess != NetworkAccess.Internet)
            {
                ShowNetworkWarning();
                return;
            }

            // Back on internet access, only the notification shown under Service.NETWORK is
            // dismissed.
            NotificationService.Dismiss(Service.NETWORK);
        }

        protected virtual void ShowNetworkWarning(int duration = 0)
        {
            // Both texts come from the NetworkService resource group, so every view model shows
            // the same warning.
            NotificationService.Show("NoConnectionTitle".Localize(string.Empty, "NetworkService"), 
                "NoConnectionBody".Localize(string.Empty, "NetworkService"), Style.Warning, Service.NETWORK, true, duration);
        }

        protected virtual void TrackView()
        {
            // Only view models marked with the tracking attribute record a page view, using the
            // attribute's name and URL.
            if (GetType().IsDefined(typeof(FenbeFen.Plugin.Matomo.Utilities.Attributes.TrackingAttribute), false))
            {
                FenbeFen.Plugin.Matomo.Utilities.Attributes.TrackingAttribute tracking =
                    GetType().GetCustomAttribute<FenbeFen.Plugin.Matomo.Utilities.Attributes.TrackingAttribute>(true);
                AnalyticsService.TrackPage(tracking.Name, tracking.Url);
            }
        }

        protected virtual void ReloadBranding()
        {
            Branding = BrandingService.Current; 
        }

        #region Events

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // The static event keeps a reference to this view model until the matching removal in
            // ViewDisappearing. Branding is reloaded before the page view is tracked.
            Connectivity.ConnectivityChanged += OnNetworkStatusChanged;

            ReloadBranding();
            TrackView();
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();

            Connectivity.ConnectivityChanged -= OnNetworkStatusChanged;
            NotificationService.Dismiss();
        }

        #endregion
    }
}
