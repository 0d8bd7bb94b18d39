/*
 * Hosts the web fragment in an activity whose toolbar holds a close button, a reload item, the
 * current URL and a progress bar. The fragment from the layout gets the view model's Client as its
 * data context, and while the activity is resumed, its loading events drive the title and the
 * progress bar. The activity also starts activities for results for the fragment's chrome client
 * and hands each result back through a one-shot callback. Back moves through the web history
 * before it closes the activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using DranoRio.Utils;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Web;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace DranoRio.Droid.Views.Web
{
    /// <summary>
    /// Handles rotation and size changes itself, so the activity and its WebView are not recreated
    /// and the page keeps its state.
    /// </summary>
    [Activity(ConfigurationChanges = (ConfigChanges.ScreenSize | ConfigChanges.Orientation))]
    public class WebPageView : BaseView<WebPageViewModel>
    {
        /// <summary>
        /// Holds one pending callback; a second StartActivity before a result arrives replaces the
        /// first.
        /// </summary>
        private Action<int, Result, Intent> _resultCallback = null;
        public WebClientView WebFragment { get; private set; }
        public TextView      WebTitle    { get; private set; }
        public ProgressBar   WebProgress { get; private set; }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.SetContentView(Resource.Layout.activity_webpage);

           // The fragment comes from the layout, so it exists right after SetContentView; the cast
           // yields null if web_content holds another type.
           WebFragment = SupportFragmentManager.FindFragmentById(Resource.Id.web_content) as WebClientView;
            WebProgress = FindViewById<ProgressBar>(Resource.Id.web_progress);
            WebTitle    = FindViewById<TextView>(Resource.Id.textview_web_title);

            using (var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar_main))
            {
                SetSupportActionBar(toolbar);
            }

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.icon_close_w);

            var bindings = this.CreateBindingSet<WebPageView, WebPageViewModel>();

            // The fragment's own bindings then carry Client's RequestUrl and ReloadInteraction
            // into the WebView.
            bindings.Bind(WebFragment)
                    .For(v => v.DataContext)
                    .To(vm => vm.Client);

            bindings.Apply();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.webpage_menu, menu);

            return (true);
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            using (var item = menu.FindItem(Resource.Id.action_web_reload))
            {
                // Retitled on every preparation, so the localized text replaces the title in the
                // menu resource.
                item.SetTitle("Reload".Localize(bundle: LocalizationBundle.WebPageViewModel));
            }

            return base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
            {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                ViewModel.CloseCommand.Execute(null);
                return true;
            }
            else if (item.ItemId == Resource.Id.action_web_reload)
            {
                ViewModel.ReloadPageCommand.Execute(null);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }


        public void StartActivity(Intent intent, int requestCode, Action<int, Result, Intent> resultCallback)
        {
            _resultCallback = resultCallback;
            StartActivityForResult(intent, requestCode);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // The callback runs for the next result that arrives and is then cleared, so it runs
            // at most once per start.
            if (_resultCallback != null)
            {
                _resultCallback(requestCode, resultCode, data);
                _resultCallback = null;
            }
        }

        private void OnClientProgressChanged(object         sender, double e)
        {
            // The fragment forwards the chrome client's whole numbers from 0 to 100.
            WebProgress.Progress = (int)e;
        }

        private void OnClientLoadingFailed(object         sender, ClientError e)
        {
            // Failure and completion both fade the bar out; the next page start fades it back in.
            WebProgress.Animate().Alpha(0);
        }

        private void OnClientLoadingCompleted(object         sender, EventArgs e)
        {
            WebProgress.Animate().Alpha(0);
        }

        private void OnClientLoadingStarted(object sender, string e)
        {
            // The title shows the loading URL, not the page's own title.
            WebTitle.Text = e;
            WebProgress.Animate().Alpha(1);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Attached only while resumed and removed in OnPause, so each handler is attached once
            // and UI updates stop in the background.
            WebFragment.LoadingStarted   += OnClientLoadingStarted;
            WebFragment.ProgressChanged  += OnClientProgressChanged;
            WebFragment.LoadingCompleted += OnClientLoadingCompleted;
            WebFragment.LoadingFailed    += OnClientLoadingFailed;
        }

        protected override void OnPause()
        {
            base.OnPause();

            WebFragment.LoadingStarted   -= OnClientLoadingStarted;
            WebFragment.ProgressChanged  -= OnClientProgressChanged;
            WebFragment.LoadingCompleted -= OnClientLoadingCompleted;
            WebFragment.LoadingFailed    -= OnClientLoadingFailed;
        }

        public override void OnBackPressed()
        {
            // Back moves through the web history first and closes the activity only when there is
            // no history left.
            if (WebFragment.CanNavigateBack)
            {
                WebFragment.GoBack();
                return;
            }

            base.OnBackPressed();
        }

        public override void OnDetachedFromWindow()
        {
            // Releases the managed wrappers when the window detaches.
            WebFragment?.Dispose();
            WebTitle?.Dispose();
            WebProgress?.Dispose();

            base.OnDetachedFromWindow();
        }
    }
}
