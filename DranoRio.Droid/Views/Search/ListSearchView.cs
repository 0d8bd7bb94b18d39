using Android.App;
using Android.OS;
using AndroidX.ViewPager.Widget;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Search;

namespace DranoRio.Droid.Views.Search
{
    /// <summary>
    /// Host of the search tabs (explore, favourites, history): their presentation attributes put
    /// them into this activity's ViewPager_Search, with their tabs in Tabs_Search.
    /// </summary>
    [Activity(ParentActivity = typeof(Main.StartView), ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class ListSearchView : BaseView<ListSearchViewModel>
    {
        private ViewPager ViewPager { get; set; }

        /// <summary>
        /// async void, as the lifecycle override must return void. On a re-created activity the
        /// fragment manager brings the pages back, so they are only presented on a first create.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Title = "PageTitle".Localize("ListSearchViewModel").ToLower();
            SetContentView(Resource.Layout.activity_listsearch);

            using (var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar))
            {
                SetSupportActionBar(toolbar);
            }
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            ViewPager = FindViewById<ViewPager>(Resource.Id.ViewPager_Search);

            if (savedInstanceState == null)
            {
                // The pages exist only once the three view models are presented; the start page
                // is the one the search was opened for.
                await ViewModel.ShowInitialViewModelsCommand.ExecuteAsync();
                ViewPager.CurrentItem = ViewModel.InitialVisibleIndex;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ViewPager?.Dispose();
                ViewPager = null;
            }

            base.Dispose(disposing);
        }
    }
}
