/*
 * Shows a QR scanning page built around a MetaScannerView child fragment. The scanner shows help
 * text, and each scanned string goes to the view model's ProcessMetaCommand. Scanning is switched
 * off while ProcessMetaTask is not completed. The scan handler is attached in OnResume and removed
 * in OnPause.
 */
using Android.OS;
using Android.Views;
using DranoRio.Droid.Views.Controls;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView.Fragments;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;

namespace DranoRio.Droid.Views.WalkView.Fragments
{
    [Android.Runtime.Register("ScanView")]
    [MvxFragmentPresentation(
        typeof(ViewModels.WalkView.FragmentViewModel),
        Resource.Id.walk_content_frame,
        false,
        Resource.Animation.right_in,
        Resource.Animation.left_out,
        AddToBackStack = false)]
    public class ScanView
        : BaseFragment<ScanViewModel>
    {
        public static readonly string TAG = "QRTargetScanView";

        private AndroidX.AppCompat.Widget.Toolbar Toolbar { get; set; }
        private MetaScannerView ScanFragment { get; set; }

        protected override string Title => "PageTitle".Localize("", "QRSearchViewModel");

        protected override int FragmentId => Resource.Layout.fragment_walk_scan;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // The scanner is a child fragment declared in this fragment's layout, not a view.
            ScanFragment = ChildFragmentManager.FindFragmentById(Resource.Id.qr_scanner_container) as MetaScannerView;
            ScanFragment.InformationText = "HelpInformation".Localize("", "ScanViewModel");

            Toolbar = view.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            if (Activity is FragmentView fragmentView)
            {
                fragmentView.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                fragmentView.SetToolbar(Toolbar);
            }

            MvxFluentBindingDescriptionSet<ScanView, ScanViewModel> set = this.CreateBindingSet<ScanView, ScanViewModel>();

            // Disables scanning while a scan is being processed, so a new result cannot start a
            // second run. The fallback of false keeps scanning enabled when the path cannot be
            // resolved.
            set.Bind(ScanFragment)
                .For(s => s.IsQRScanDisabled)
                .To(s => s.ProcessMetaTask.IsNotCompleted)
                .WithFallback(false);

            set.Apply();
        }

        /// <summary>
        /// An async void event handler; the command is awaited so that it runs to completion for
        /// each scanned string.
        /// </summary>
        private async void OnMetadataScanned(object sender, string e)
        {
            await ViewModel.ProcessMetaCommand.ExecuteAsync(e);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Attached only while resumed, so scans are not forwarded during a pause and resuming
            // does not subscribe twice.
            ScanFragment.MetadataScanned += OnMetadataScanned;
        }

        public override void OnPause()
        {
            base.OnPause();
            ScanFragment.MetadataScanned -= OnMetadataScanned;
        }

        public override void OnDetach()
        {
            ScanFragment?.Dispose();
            Toolbar?.Dispose();
            base.OnDetach();
        }
    }
}
