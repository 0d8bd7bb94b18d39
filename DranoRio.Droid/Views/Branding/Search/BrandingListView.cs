using System;
using Android.Runtime;
using DranoRio.ViewModels.Branding;
using DranoRio.ViewModels.Branding.Search;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace DranoRio.Droid.Views.Branding.Search
{
    /// <summary>
    /// List tab of the branding selection, a page of BrandingView's pager. A tapped branding goes
    /// to SelectBrandingCommand; pulling down loads the list again.
    /// </summary>
    [MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.Tabs_Branding, ViewPagerResourceId = Resource.Id.ViewPager_Branding, Title = "Liste", ActivityHostViewModelType = typeof(BrandingViewModel))]
    [Register("DranoRio.Droid.Views.Branding.Search.BrandingListView")]
    public class BrandingListView : BaseFragment<BrandingListViewModel>
    {
        protected override string Title => string.Empty;

        protected override int FragmentId => Resource.Layout.view_branding_list;

        public BrandingListView() { }
        public BrandingListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
