using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using DranoRio.ViewModels.Branding;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace DranoRio.Droid.Views.Branding
{
    /// <summary>
    /// The branding selection: a tab host whose pages are the list (BrandingListView) and the
    /// scanner (BrandingScanView). On a first launch no branding is stored yet, so Back and Up work
    /// only once one is.
    /// </summary>
    [MvxActivityPresentation]
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BrandingView : BaseView<BrandingViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.view_branding);

            using (var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar_main))
            {
                SetSupportActionBar(toolbar);
            }

            SupportActionBar.SetDisplayHomeAsUpEnabled(ViewModel.IsBackEnabled);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            // The pages are made by presenting the two tab view models; after a recreate the pager
            // brings them back itself.
            if (savedInstanceState == null)
                ViewModel.ShowInitialViewModelsCommand.Execute(null);
        }

        public override void OnBackPressed()
        {
            if (ViewModel.IsBackEnabled)
                base.OnBackPressed();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home && ViewModel.IsBackEnabled)
            {
                ViewModel.CloseCommand.Execute(null);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
