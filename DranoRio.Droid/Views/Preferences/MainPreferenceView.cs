using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using DranoRio.Droid.Views.Main;
using DranoRio.ViewModels.Preferences;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace DranoRio.Droid.Views.Preferences
{
    /// <summary>
    /// Settings entry page: the app version, the size of the offline data, the way to the branding
    /// selection and the offline manager, and the preference fragment in preference_content.
    /// </summary>
    [MvxActivityPresentation]
    [Activity(ParentActivity = typeof(StartView), ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainPreferenceView : BaseView<MainPreferenceViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_preferences);

            using (var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar_main))
            {
                SetSupportActionBar(toolbar);
            }

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            // After a recreate the fragment manager brings the preference fragment back itself.
            if (savedInstanceState == null)
                ViewModel.ShowInitialSettingsCommand.Execute(null);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                ViewModel.CloseCommand.Execute(null);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
