/*
 * Shows notifications on Android. View-model notifications become a styled Snackbar attached to
 * the top activity's content view or to an open dialog fragment, and other containers get a short
 * Toast of the title alone. BuildAndShow picks the path. The snackbar path resolves the current
 * top activity through MvvmCross and finds a root view. It then sets the font, colours, line limit
 * and optional top gravity, shows the banner, and returns a Notification handle carrying a hash of
 * the title and subtitle. The callback and the font are static and shared by every banner this
 * class creates.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using FenbeFen.Libraries.Droid.Compat;
using FenbeFen.Libraries.Droid.Ressources;
using FenbeFen.Plugin.Notifications.Base;
using FenbeFen.Plugin.Notifications.Droid.Events;
using FenbeFen.Plugin.Notifications.Enums;
using FenbeFen.Plugin.Notifications.Utilities;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.Snackbar;
using MvvmCross;
using MvvmCross.Platforms.Android;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace FenbeFen.Plugin.Notifications.Droid
{
    public class NotificationService : BaseNotificationService
    {
        /// <summary>
        /// One callback instance is registered on every snackbar this service makes.
        /// </summary>
        private static readonly Callback Callback;
        private static readonly Typeface CachedFont;

        static NotificationService()
        {
            Callback = new Callback();
            // Loaded once, when the class is first used, from the application context, so each
            // banner reuses the same Typeface.
            CachedFont = ResourcesCompat.GetFont(Application.Context, FenbeFen.Libraries.Droid.Ressources.Resource.Font.roboto_regular);
        }

        protected override INotification BuildAndShow(string title, string subtitle, Styles style, Service service, bool canUserDismiss, int duration, Position position, Container container)
        {
            if (container == Container.VIEWMODEL)
            {
                return ShowSnackbar(title, subtitle, style, service, canUserDismiss, duration, position);
            }
            else
            {
                return ShowToast(title);
            }
        }

        private INotification ShowToast(string title)
        {
            Context currentTopActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            // Without a top activity the toast falls back to the application context, whereas the
            // snackbar path gives up and returns null.
            if (currentTopActivity == null)
            {
                currentTopActivity = Application.Context;
            }

            var toast = Toast.MakeText(currentTopActivity, title, ToastLength.Short);
            toast.Show();

            // A toast gives no handle back, so callers receive null from this path.
            return null;
        }

        private INotification ShowSnackbar(string title, string subtitle, Styles style, Service service, bool canUserDismiss, int duration, Position position)
        {
            var topActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

            if (topActivity == null)
            {
                return null;
            }

            using (var root = FindActivityRootView(topActivity))
            {
                // The root is null when the activity lacks focus and no dialog fragment view
                // exists; no banner is shown then.
                if (root == null)
                {
                    return null;
                }

                // Example: duration 5 with canUserDismiss true gives 5000 ms. Duration 0, or any
                // duration when the user cannot dismiss, keeps the banner until it is dismissed in
                // code.
                var snackbarDuration = duration == 0 || !canUserDismiss ? Snackbar.LengthIndefinite : duration * 1000;

                // The title is bold on the first line and the subtitle follows after a line break;
                // the markup is turned into styled text by FromHtml.
                var snackbar = Snackbar.Make(root, $"<p><b>{title}</b><br /><span>{subtitle}</span></p>".FromHtml(), snackbarDuration);

                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    snackbar.AddCallback(Callback);
                }
                else
                {
                    snackbar.SetCallback(Callback);
                }

                var snackbarView = snackbar.View;

                using (var text = snackbarView.FindViewById<TextView>(Resource.Id.snackbar_text))
                {
                    // If the text view cannot be found, neither the font nor the colours are
                    // applied, and that includes the background.
                    if (text != null)
                    {
                        text.Typeface = CachedFont;
                        // Subtitles over 75 characters get a fourth line, so 80 characters show up
                        // to 4 lines and 60 show 3; a banner with no subtitle shows 3.
                        text.SetMaxLines(subtitle?.Length > 75 ? 4 : 3);

                        snackbarView.SetBackgroundColor(Color.ParseColor(style.GetColorValue()));
                        text.SetTextColor(Color.White);

                        // Warning replaces the white text set just above with the library's
                        // default text colour.
                        if (style == Styles.Warning)
                        {
                            text.SetTextColor(new Color(ContextCompat.GetColor(Application.Context, FenbeFen.Libraries.Droid.Ressources.Resource.Color.text_default)));
                        }
                    }
                }

                // The view carries its parent's layout parameters: top placement is applied when
                // that parent is a CoordinatorLayout or a FrameLayout such as the content view;
                // otherwise the banner keeps its default position.
                if (position == Position.TOP && snackbarView.LayoutParameters is CoordinatorLayout.LayoutParams)
                {
                    var layout = (CoordinatorLayout.LayoutParams)snackbarView.LayoutParameters;
                    layout.Gravity = (int)GravityFlags.Top;
                    snackbarView.LayoutParameters = layout;
                }
                else if (position == Position.TOP && snackbarView.LayoutParameters is FrameLayout.LayoutParams)
                {
                    var layout = (FrameLayout.LayoutParams)snackbarView.LayoutParameters;
                    layout.Gravity = GravityFlags.Top;
                    snackbarView.LayoutParameters = layout;
                }

                snackbar.Show();

                // The hash covers title and subtitle joined together, so banners with the same
                // text get equal hashes.
                return new Notification(snackbar, $"{title}{subtitle}".GetHashCode(), service, Container.VIEWMODEL);
            }
        }

        private View FindActivityRootView(Activity activity)
        {
            // A focused activity hosts the banner in its content view. Without focus, the view of
            // a dialog fragment is tried instead.
            if (activity.HasWindowFocus)
            {
                return activity.FindViewById(Android.Resource.Id.Content);
            }

            if (activity is FragmentActivity)
            {
                var fragmentManager = (activity as FragmentActivity).SupportFragmentManager;
                var fragments = fragmentManager.Fragments;

                if (fragments == null)
                {
                    return null;
                }

                // Only the first dialog fragment in the manager's list is used; if it has no view,
                // null is returned.
                var dialog = fragments.FirstOrDefault(f => f is AndroidX.Fragment.App.DialogFragment);

                return dialog?.View;
            }

            return null;
        }
    }
}
