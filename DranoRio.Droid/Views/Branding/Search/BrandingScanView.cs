/*
 * Connects a scanner child fragment to the branding scan page. OnViewCreated looks up the child
 * and sets its help text. OnActivityCreated then binds the child's disabled flag to whether the
 * view model's processing task is still running, so it relies on OnViewCreated having set
 * ScanFragment first. The scan event is handled only between OnResume and OnPause, so codes
 * scanned while the page is paused are not forwarded.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using DranoRio.Droid.Views.Controls;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Branding;
using DranoRio.ViewModels.Branding.Search;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace DranoRio.Droid.Views.Branding.Search
{
    /// <summary>
    /// Scan tab of the branding selection, a page of BrandingView's pager. Each scanned code goes
    /// to ProcessMetaCommand; scanning pauses while one is processed.
    /// </summary>
    [MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.Tabs_Branding, ViewPagerResourceId = Resource.Id.ViewPager_Branding, Title = "Scan", ActivityHostViewModelType = typeof(BrandingViewModel))]
    [Register("DranoRio.Droid.Views.Branding.Search.BrandingScanView")]
    public class BrandingScanView : BaseFragment<BrandingScanViewModel>
    {
        /// <summary>
        /// Set in OnViewCreated and then used by the binding and by the subscribe and unsubscribe
        /// pair below.
        /// </summary>
        private MetaScannerView ScanFragment { get; set; }

        protected override string Title => string.Empty;

        protected override int FragmentId => Resource.Layout.view_branding_scan;

        public BrandingScanView() { }
        public BrandingScanView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The scanner is a child fragment declared in the layout.
            ScanFragment = ChildFragmentManager.FindFragmentById(Resource.Id.branding_scanner) as MetaScannerView;
            ScanFragment.InformationText = "DefaultHelpInformation".Localize("QRScan");
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            var set = this.CreateBindingSet<BrandingScanView, BrandingScanViewModel>();
            // WithFallback(false) leaves the scanner enabled when the path has no value, as while
            // ProcessMetaTask is still null.
            set.Bind(ScanFragment).For(s => s.IsQRScanDisabled).To(vm => vm.ProcessMetaTask.IsNotCompleted).WithFallback(false);
            set.Apply();
        }

        /// <summary>
        /// async void to match the event signature; the scanned text is passed as the command
        /// parameter.
        /// </summary>
        private async void OnMetadataScanned(object sender, string e)
        {
            await ViewModel.ProcessMetaCommand.ExecuteAsync(e);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Added here and removed in OnPause, so a page that is resumed many times still has
            // only one handler.
            ScanFragment.MetadataScanned += OnMetadataScanned;
        }

        public override void OnPause()
        {
            base.OnPause();
            ScanFragment.MetadataScanned -= OnMetadataScanned;
        }
    }
}
