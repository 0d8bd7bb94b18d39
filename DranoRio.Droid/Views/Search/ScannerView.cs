/*
 * Runs a portrait-only scanner screen. A scanner fragment declared in the layout reports scanned
 * metadata, which is passed to the view model's processing command. A binding turns scanning off
 * while that processing task is not completed. The scan handler is attached only while the
 * activity is resumed. An initial value held by the view model is processed once, on the first
 * resume that finds it set.
 */
using Android.App;
using Android.OS;
using Android.Views;
using DranoRio.Droid.Views.Controls;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Search;
using MvvmCross.Binding.BindingContext;
using System;

namespace DranoRio.Droid.Views.Search
{
    [Activity(ParentActivity = typeof(Main.StartView), ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class ScannerView : BaseView<ScannerViewModel>
    {
        #region Variables
        /// <summary>
        /// Keeps the initial value from being processed again on later resumes.
        /// </summary>
        private bool _presentedFirstTime;
        #endregion

        #region Properties
        private MetaScannerView ScanFragment { get; set; }
        #endregion

        #region Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState); 

            Title = "PageTitle".Localize("QRSearchViewModel").ToLower();
            SetContentView(Resource.Layout.activity_scanner);

            ScanFragment = SupportFragmentManager.FindFragmentById(Resource.Id.scanner_control) as MetaScannerView;
            ScanFragment.InformationText = "DefaultHelpInformation".Localize("QRScan");

            var set = this.CreateBindingSet<ScannerView, ScannerViewModel>();
            // The fallback of false leaves scanning enabled whenever the ProcessMetaTask path
            // cannot be resolved.
            set.Bind(ScanFragment).For(s => s.IsQRScanDisabled).To(vm => vm.ProcessMetaTask.IsNotCompleted).WithFallback(false);
            set.Apply();
        }
        /// <summary>
        /// async void because it serves as an event handler; OnResume also calls it directly for
        /// the initial value.
        /// </summary>
        private async void OnMetadataScanned(object sender, string e)
        {
            await ViewModel.ProcessMetaCommand.ExecuteAsync(e);
        }
        protected override void OnResume()
        {
            base.OnResume();

            //reallow scan
            ScanFragment.MetadataScanned += OnMetadataScanned;

            //check whether any init was given (will be delayed after resuming activity)
            if (!_presentedFirstTime && !string.IsNullOrEmpty(ViewModel.InitMetaValue))
            {
                // Because the handler is async void, this call returns at the command's first
                // incomplete await, and the flag is set without waiting for processing to finish.
                OnMetadataScanned(null, ViewModel.InitMetaValue);
                _presentedFirstTime = true;
            }
        }
        protected override void OnPause()
        {
            base.OnPause();

            // Pairs with the attach in OnResume, so scans while paused are ignored and the handler
            // is never attached twice.
            ScanFragment.MetadataScanned -= OnMetadataScanned;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ScanFragment?.Dispose();
                ScanFragment = null;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
