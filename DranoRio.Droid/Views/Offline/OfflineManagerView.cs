/*
 * Portrait activity that lists offline data for OfflineManagerViewModel, with MainPreferenceView
 * as its up-navigation parent. OnCreate sets the layout, installs the toolbar as the action bar
 * with an up arrow and no title, and spaces the list items. Dispose releases the recycler wrapper.
 */
using Android.OS;
using DranoRio.ViewModels.Offline;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.App;
using Android.Content.PM;
using Android.Views;

using MvvmCross.DroidX.RecyclerView;

using DranoRio.Droid.Utils.Decorator;
namespace DranoRio.Droid.Views.Offline
{
    [MvxActivityPresentation]
    [Activity(ParentActivity = typeof(DranoRio.Droid.Views.Preferences.MainPreferenceView), ScreenOrientation = ScreenOrientation.Portrait)]
    public class OfflineManagerView : BaseView<OfflineManagerViewModel>
    {
        private MvxRecyclerView ResultView { get; set; }
        
        public OfflineManagerView()
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_offline_manager);

            using (var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.OfflineManager_Toolbar))
            {
                SetSupportActionBar(toolbar);
            }
            
            // SupportActionBar is only available after SetSupportActionBar above, so these calls
            // must follow it.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            ResultView = FindViewById<MvxRecyclerView>(Resource.Id.OfflineManager_view);
            // GetDimension returns pixels as a float and the cast truncates, so 13.125 px becomes
            // 13.
            ResultView.AddItemDecoration(new LinearLayoutSpaceItemDecoration((int) Resources.GetDimension(Resource.Dimension.dp5), false, false));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ResultView?.Dispose();
                ResultView = null;
            }

            base.Dispose(disposing);
        }
    }
}
