/*
 * Hosts a camera QR scanner inside a fragment and raises MetadataScanned with the text of each
 * code read while analysis is not paused. Starting runs RequestScanner, then
 * RequestPermissionAsync, then a ZXing child fragment added on first use, then StartScanning. The
 * IsRequested flag keeps a running scanner from being started twice. OnResume and becoming visible
 * start it, OnPause only stops scanning, and hiding also removes the child fragment. Without
 * camera permission the error view is shown, and its button retries as a user request, which may
 * open the app settings instead.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using FenbeFen.Plugin.SettingsDialog;
using DranoRio.Utils.Extensions;
using Google.Android.Material.Button;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using ZXing;
using ZXing.Mobile;
namespace DranoRio.Droid.Views.Controls
{
    /// <summary>
    /// Register fixes the Java-side class name so layouts and the fragment manager can refer to
    /// this type by that name.
    /// </summary>
    [Register("DranoRio.Droid.Views.Controls.MetaScannerView")]
    public class MetaScannerView : Fragment
    {
        public static readonly string TAG = "MetaScannerView";

        public event EventHandler<string> MetadataScanned;

        /// <summary>
        /// True from a successful StartScanning until PauseScanner clears it; RequestScanner
        /// returns early while it is set.
        /// </summary>
        private bool IsRequested { get; set; }

        /// <summary>
        /// Set once the camera prompt has been shown; after that, automatic calls stop prompting,
        /// and the settings dialog callback clears it again.
        /// </summary>
        private bool PermissionRequestedOnce { get; set; }

        private ZXingScannerFragment ZxingFragment { get; set; }

        private TextView InformationTextView { get; set; }

        private LinearLayout ErrorView { get; set; }

        private MaterialButton RequestPermissionBtn { get; set; }

        /// <summary>
        /// Only inflates the layout and keeps the views; scanning starts later, because
        /// RequestScanner needs the fragment to be resumed and visible.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.view_meta_scanner, container, false);

            InformationTextView = view.FindViewById<TextView>(Resource.Id.MetaScanner_Description);
            ErrorView = view.FindViewById<LinearLayout>(Resource.Id.MetaScanner_Error);
            RequestPermissionBtn = view.FindViewById<MaterialButton>(Resource.Id.MetaScanner_Error_RequestPermission);

            return view;
        }

        private void OnMetaDataScanned(Result e)
        {
            // Results that arrive after PauseAnalysis are dropped, because IsQRScanDisabled is
            // then true.
            if (!IsQRScanDisabled) MetadataScanned?.Invoke(this, e.Text);
        }
        
        /// <summary>
        /// async void, so callers such as OnResume and the button handler return before the
        /// permission answer arrives.
        /// </summary>
        protected async void RequestScanner(bool isRequestFromUser = false)
        {
            /*
             * If permission was missing request permission
             */
            if (IsRequested) return;
            if (!await RequestPermissionAsync(isRequestFromUser))
            {
                // The scanner stays off and the error view with its retry button is shown; a later
                // call that gets permission hides it again.
                ErrorView.Visibility = ViewStates.Visible;
                return;
            }
            // Another call may have started the scanner while this one waited for the permission,
            // or the fragment was paused, hidden or destroyed meanwhile; OnResume and
            // OnHiddenChanged ask again.
            if (IsRequested || !IsResumed || IsHidden) return;
            ErrorView.Visibility = ViewStates.Gone;

            // The child fragment is kept across PauseScanner and is only created again after
            // DestroyScanner or OnDestroy has cleared it.
            if (ZxingFragment == null)
            {
                ZxingFragment = new ZXingScannerFragment() {UseCustomOverlayView = true};
                // CommitNowAllowingStateLoss adds it synchronously, so StartScanning below runs on
                // an attached fragment, and it does not throw if state was already saved.
                ChildFragmentManager.BeginTransaction().Replace(Resource.Id.MetaScanner_QRWindow, ZxingFragment).CommitNowAllowingStateLoss();
            }

            // Configure scanner
            MobileBarcodeScanningOptions options = new MobileBarcodeScanningOptions()
            {
                PossibleFormats = new List<BarcodeFormat>()
                {
                    (BarcodeFormat.QR_CODE)
                }
            };

            // Only QR codes are decoded, and each result goes to OnMetaDataScanned.
            ZxingFragment.StartScanning(OnMetaDataScanned, options);

            /*
             * Scanning started
             */
            IsRequested = true;
        }

        /// <summary>
        /// With status Denied, the first automatic call prompts and sets PermissionRequestedOnce,
        /// and later automatic calls return false without prompting. A user call prompts again,
        /// unless a prompt was already shown and Android no longer shows a rationale; then the
        /// settings dialog opens instead.
        /// </summary>
        protected async Task<bool> RequestPermissionAsync(bool isRequestFromUser = false)
        {
            var status = await Permissions.CheckStatusAsync<Permissions.Camera>();
            if (status == PermissionStatus.Denied)
            {
                /*
                 * Permanently denied
                 */
                if ((PermissionRequestedOnce && !Permissions.ShouldShowRationale<Permissions.Camera>()) & isRequestFromUser)
                {
                    // The callback clears PermissionRequestedOnce when the dialog invokes it, so
                    // the next call may prompt again.
                    Mvx.IoCProvider.Resolve<ISettingsDialog>().Show("SettingsTitle".Localize("", "Camera"), "InfoDisabled".Localize("", "Camera"), FenbeFen.Plugin.SettingsDialog.Enums.SettingActionUrls.App, () => { PermissionRequestedOnce = false; });
                    return false;
                }
                /*
                 * Request
                 */
                else if (!PermissionRequestedOnce | isRequestFromUser)
                {
                    PermissionRequestedOnce = true;
                    status = await Permissions.RequestAsync<Permissions.Camera>();
                }
            }

            // Any status other than Granted, even after a prompt, counts as refused.
            return status == PermissionStatus.Granted;
        }

        /*
         * Reactivate the View
         */
        private void RequestPermission(object sender, EventArgs e)
        {
            // Passing true marks the call as coming from the user, which lets
            // RequestPermissionAsync prompt again or open settings.
            RequestScanner(true);
        }
        
        public override void OnHiddenChanged(bool hidden)
        {
            base.OnHiddenChanged(hidden);
            // Hiding removes the child fragment, not just stops it, so showing the fragment again
            // builds a new scanner fragment.
            if (!hidden) RequestScanner();
            else if (ZxingFragment != null) DestroyScanner();
        }
        
        private void PauseScanner()
        {
            ZxingFragment?.StopScanning();
            // Clearing the flag lets the next RequestScanner restart scanning on the kept child
            // fragment.
            IsRequested = false;
        }

        private void DestroyScanner()
        {
            PauseScanner();
            if (ZxingFragment != null)
            {
                // CommitNow removes it synchronously, and ExecutePendingTransactions then runs any
                // other queued child transactions before the wrapper is disposed.
                ChildFragmentManager.BeginTransaction().Remove(ZxingFragment).CommitNow();
                ChildFragmentManager.ExecutePendingTransactions();
                ZxingFragment?.Dispose();
                ZxingFragment = null;
            }
        }

        public static MetaScannerView NewInstance()
        {
            return new MetaScannerView();
        }

        public bool IsQRScanDisabled
        {
            // True when no scanner exists or it is not analyzing, for example before the first
            // start or after the setter paused it.
            get => ZxingFragment == null || !ZxingFragment.IsAnalyzing;
            // With no child fragment the value is dropped, so setting it before the scanner starts
            // has no effect.
            set
            {
                /*
                 * Toggle pausing QR
                 */
                if (ZxingFragment != null)
                {
                    if (value) ZxingFragment.PauseAnalysis();
                    else ZxingFragment.ResumeAnalysis();
                }
            }
        }

        /// <summary>
        /// Works only between OnCreateView and OnDestroy, while the text view field is set.
        /// </summary>
        public string InformationText
        {
            get => InformationTextView.Text;
            set => InformationTextView.Text = value;
        }

        public override void OnResume()
        {
            base.OnResume();
            if (!IsHidden) RequestScanner();
            // The handler is added on resume and removed on pause, so it is attached once per
            // resumed period.
            RequestPermissionBtn.Click += RequestPermission;
        }

        public override void OnPause()
        {
            base.OnPause();
            PauseScanner();
            RequestPermissionBtn.Click -= RequestPermission;

        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Disposes only the managed wrappers and nulls the fields, so later calls see null.
            ZxingFragment?.Dispose();
            ZxingFragment = null;

            InformationTextView?.Dispose();
            InformationTextView = null;

            ErrorView?.Dispose();
            ErrorView = null;

            RequestPermissionBtn?.Dispose();
            RequestPermissionBtn = null;
        }

        /**
         * Viewport
         */
        [Register("DranoRio.Droid.Views.Controls.Viewport")]
        public sealed class Viewport : ViewGroup
        {
            public Viewport(Context context) : base(context)
            {
            }

            public Viewport(Context context, IAttributeSet attrs) : base(context, attrs)
            {
            }

            public Viewport(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
            {
            }

            public Viewport(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Reports the incoming measure specs as the size, and OnLayout positions no children.
            /// </summary>
            protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
            {
                SetMeasuredDimension(widthMeasureSpec, heightMeasureSpec);
            }

            protected override void OnLayout(bool changed, int l, int t, int r, int b)
            {
            }

            public override bool ShouldDelayChildPressedState()
            {
                return false;
            }

            /// <summary>
            /// Draws the children first and then clears a rounded rectangle of 75% width and 50%
            /// height centred in the view. For a 400×800 view: width 300, height 400, x 50, y 200,
            /// so the rectangle spans (50,200)-(350,600) with radius 15.
            /// </summary>
            protected override void DispatchDraw(Canvas canvas)
            {
                base.DispatchDraw(canvas);

                float radiusRound = 15;

                using (var paint = new Paint(PaintFlags.AntiAlias))
                {
                    // Clear mode erases the pixels under the shape instead of painting a colour.
                    paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Clear));

                    // Integer arithmetic truncates, so a width of 401 gives 401*75/100 = 300.
                    int width = Width * 75 / 100;
                    int height = Height * 50 / 100;
                    float xPosition = (Width - width) * 0.5f;
                    float yPosition = (Height - height) * 0.5f;

                    canvas.DrawRoundRect(new RectF(xPosition, yPosition, xPosition + width, yPosition + height), radiusRound, radiusRound, paint);
                }
            }
        }
    }
}
