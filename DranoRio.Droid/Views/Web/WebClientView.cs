/*
 * Hosts an Android WebView in a fragment bound to WebClientViewModel and reports page loading back
 * to both the view model and any listener through events. The view model's RequestUrl arrives
 * through the Request binding and is loaded at once, and its ReloadInteraction triggers either a
 * reload or a fresh load. BaseClient turns page starts, finishes and main-frame errors into
 * view-model states and events, while BaseChromeClient forwards progress and serves file inputs
 * through the hosting WebPageView. The WebView is set up in OnViewCreated, bound in
 * OnActivityCreated, paused and resumed with the fragment, and destroyed in OnDetach.
 */
using System;
using Android.Annotation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using DranoRio.Droid.Presenter.Attributes;
using DranoRio.Droid.Views.WalkView.Fragments.Station;
using DranoRio.Enumeration;
using DranoRio.ViewModels.Web;
using Java.IO;
using Java.Text;
using Java.Util;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using Color = Android.Graphics.Color;
using File = Java.IO.File;

namespace DranoRio.Droid.Views.Web
{
    /// <summary>
    /// Presented as a nested fragment in StationView's station_content container, entering from and
    /// exiting to the right.
    /// </summary>
    [MvxNestedFragmentPresentation(null, Resource.Id.station_content, false, Resource.Animation.enter_from_right, Resource.Animation.exit_to_right, int.MinValue, int.MinValue, int.MinValue, typeof(StationView), false, null, "", MvxPopBackStack.Self)]
    [Register("DranoRio.Droid.Views.Web.WebClientView")]
    public class WebClientView : MvxFragment<WebClientViewModel>
    {
        #region Events

        /// <summary>
        /// Raised by BaseClient with the URL of each page that starts loading.
        /// </summary>
        public event EventHandler<string>    LoadingStarted;
        public event EventHandler<EventArgs> LoadingCompleted;
        /// <summary>
        /// Raised by BaseClient for every error from the old overload and for main-frame errors
        /// from the new one.
        /// </summary>
        public event EventHandler<ClientError> LoadingFailed;
        /// <summary>
        /// Raised by BaseChromeClient with the WebView's progress value, which runs from 0 to 100.
        /// </summary>
        public event EventHandler<double> ProgressChanged;

        #endregion

        #region Constant Fields

        /// <summary>
        /// Log tag used by BaseChromeClient when creating the camera image file fails.
        /// </summary>
        public static readonly string TAG = nameof(WebClientView);

        #endregion

        #region Fields

        /// <summary>
        /// Last URL given to Request; OnReloadRequested loads it again when the WebView reports no
        /// URL.
        /// </summary>
        private string _request;

        private        WebView                _webview;
        /// <summary>
        /// Kept so its handler can be detached when the binding delivers a new interaction.
        /// </summary>
        private        IMvxInteraction<bool>  _reloadInteraction;
        #endregion

        #region Properties

        /// <summary>
        /// Asks the WebView itself, so it is only usable between OnViewCreated and OnDetach.
        /// </summary>
        public bool CanNavigateBack => _webview.CanGoBack();

        public string Request
        {
            get => _request;
            // The setter loads every non-null value it receives without comparing it to the
            // previous one; a null value is stored but loads nothing.
            set
            {
                _request = value;

                if (_request != null)
                {
                    _webview.LoadUrl(_request);
                }
            }
        }


        public IMvxInteraction<bool> ReloadInteraction
        {
            get => _reloadInteraction;
            set
            {
                // Detaching from the old interaction first keeps one handler per interaction, so
                // rebinding does not cause repeated reloads.
                if (_reloadInteraction != null)
                {
                    _reloadInteraction.Requested -= OnReloadRequested;
                }

                _reloadInteraction           =  value;
                _reloadInteraction.Requested += OnReloadRequested;
            }
        }

        #endregion

        #region Constructor

        public WebClientView()
        {
        }

        public WebClientView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        #endregion

       
        #region Methods

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Inflated through MvvmCross, so bindings declared in the layout use this fragment's
            // view model.
            var view = this.BindingInflate(Resource.Layout.fragment_webview, container, false);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Set up here, before OnActivityCreated applies the bindings, so the Request setter
            // finds the WebView when the first URL arrives.
            _webview                          = view.FindViewById<WebView>(Resource.Id.webView);
            _webview.Settings.JavaScriptEnabled = true;
            // AllowFileAccess lets the WebView open file: URLs from device storage.
            _webview.Settings.AllowFileAccess = true;
            // Transparent, so the layout behind shows through until the page paints its own
            // background.
            _webview.SetBackgroundColor(Color.Transparent);
            // Both clients hold this fragment through weak references and check it before each
            // use.
            _webview.SetWebViewClient(new BaseClient(this));
            _webview.SetWebChromeClient(new BaseChromeClient(this));

            // On Lollipop and later, HTTPS pages may not load HTTP resources; from API 19 the
            // WebView uses a hardware layer, and below that a software layer.
            if ((int) Build.VERSION.SdkInt >= (int) BuildVersionCodes.Lollipop)
            {
            _webview.Settings.MixedContentMode = MixedContentHandling.NeverAllow;
                _webview.SetLayerType(LayerType.Hardware, null);
            }
            else if ((int) Build.VERSION.SdkInt >= 19)
            {
                _webview.SetLayerType(LayerType.Hardware, null);
            }
            else
            {
                _webview.SetLayerType(LayerType.Software, null);
            }
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Request follows RequestUrl, so setting RequestUrl in the view model loads the page;
            // ReloadInteraction flows one way from the view model.
            var bindings = this.CreateBindingSet<WebClientView, WebClientViewModel>();
            bindings.Bind(this)
                    .For(v => v.Request)
                    .To(vm => vm.RequestUrl);

            bindings.Bind(this)
                    .For(x => x.ReloadInteraction)
                    .To(vm => vm.ReloadInteraction).OneWay();

            bindings.Apply();
        }

        /// <summary>
        /// Reloads the current page, or loads the last Request again when the WebView reports no
        /// URL yet.
        /// </summary>
        private void OnReloadRequested(object sender, MvxValueEventArgs<bool> evt)
        {
            if (_webview == null)
                return;

            if (_webview.Url != null)
            {
                _webview.Reload();
            }
            else
            {
                _webview.LoadUrl(Request);
            }

        }

        /// <summary>
        /// Does nothing at the start of the history; WebPageView also checks CanNavigateBack before
        /// calling it.
        /// </summary>
        public void GoBack()
        {
            if (CanNavigateBack)
            {
                _webview.GoBack();
            }
        }

        /// <summary>
        /// The null check covers calls made after OnDetach has destroyed the WebView.
        /// </summary>
        public void ResumeWeb()
        {
            if (_webview != null)
            {
                _webview.OnResume();
                _webview.ResumeTimers();
            }
        }

        /// <summary>
        /// PauseTimers stops the JavaScript timers, layout and parsing of every WebView in the
        /// process, not only this one.
        /// </summary>
        public void PauseWeb()
        {
            if (_webview != null)
            {
                _webview.OnPause();
                _webview.PauseTimers();
            }
        }

        /// <summary>
        /// Hiding and showing a fragment through transactions does not call OnPause or OnResume, so
        /// the WebView is paused and resumed here as well.
        /// </summary>
        public override void OnHiddenChanged(bool hidden)
        {
            base.OnHiddenChanged(hidden);

            if (hidden)
            {
                PauseWeb();
            }
            else
            {
                ResumeWeb();
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            ResumeWeb();
        }

        public override void OnPause()
        {
            base.OnPause();

            PauseWeb();
        }

        public override void OnDetach()
        {
            // Destroys the native WebView before releasing its wrapper; the null field makes later
            // pause, resume and reload calls skip it.
            _webview?.Destroy();
            _webview?.Dispose();
            _webview = null;

            base.OnDetach();
        }

        #endregion

        #region Nested Type: BaseChromeClient

        /// <summary>
        /// Forwards progress to the fragment and serves page file inputs by starting a chooser
        /// through the hosting WebPageView, which later returns the result to OnFileChooserResult.
        /// </summary>
        public class BaseChromeClient : WebChromeClient
        {
            #region Nested Type: Permission

            /// <summary>
            /// Values passed to CheckPermission, where they only select a case.
            /// </summary>
            private enum Permission
            {
                Write  = 1,
                Camera = 2
            }

            #endregion

            #region Fields

            /// <summary>
            /// Weak, so the chrome client held by the WebView does not keep the fragment alive;
            /// ControlsView returns null once the fragment is collected.
            /// </summary>
            private WeakReference<WebClientView> _fragment;

            /// <summary>
            /// Callback of the pending file input, answered in OnFileChooserResult.
            /// </summary>
            private IValueCallback _filePathCallback;
            /// <summary>
            /// file: URI of the image the camera was told to write, used when the chooser returns
            /// without data.
            /// </summary>
            private string         _cameraPhotoPath;

            /// <summary>
            /// Request code of the chooser, matched in OnFileChooserResult.
            /// </summary>
            static readonly int FILE_CHOOSER_REQ = 1;
            /// <summary>
            /// Request code attached to the permission requests.
            /// </summary>
            static readonly int PERM_REQ     = 642;

            #endregion

            #region Properties

            public WebClientView ControlsView
            {
                get
                {
                    _fragment.TryGetTarget(out var target);

                    return target;
                }

                private set => _fragment = new WeakReference<WebClientView>(value);
            }

            #endregion

            #region Constructor

            public BaseChromeClient(WebClientView parent)
            {
                ControlsView = parent;
            }

            #endregion

            #region Methods

            public override void OnProgressChanged(WebView view, int newProgress)
            {
                base.OnProgressChanged(view, newProgress);

                if (ControlsView != null)
                {
                    ControlsView.ProgressChanged?.Invoke(this, newProgress);
                }
        }

            /// <summary>
            /// Needs a live fragment, a WebPageView host, and both write and camera permission;
            /// otherwise it returns false without keeping the callback, and when permissions are
            /// missing it asks for them.
            /// </summary>
            public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, WebChromeClient.FileChooserParams fileChooserParams)
            {
                if (ControlsView == null)
                {
                    return (false);
                }

                if (ControlsView.Activity is WebPageView parent)
                {
                    if (CheckPermission((int)Permission.Write) && CheckPermission((int)Permission.Camera))
                    {
                        _filePathCallback = filePathCallback;
                        // create camera intent
                        var camIntent = new Intent(MediaStore.ActionImageCapture);
                        // When an app can take the photo, an empty image file is prepared for it;
                        // if creating the file fails, the camera entry is dropped.
                        if (camIntent.ResolveActivity(parent.PackageManager) != null)
                        {
                            File imageFile = null;

                            try
                            {
                                imageFile = CreateImage();
                                // This runs before _cameraPhotoPath is assigned below, so the extra
                                // carries the previous photo path, or null on the first call.
                                camIntent.PutExtra("PhotoPath", _cameraPhotoPath);
                            }
                            catch (IOException ex)
                            {
                                Log.Error(TAG, "Image file creation failed", new object[] { ex });
                            }

                            if (imageFile != null)
                            {
                                _cameraPhotoPath = "file:" + imageFile.AbsolutePath;
                                // A content URI from the manifest's FileProvider, as a file URI
                                // may not leave the app.
                                camIntent.PutExtra(MediaStore.ExtraOutput, AndroidX.Core.Content.FileProvider.GetUriForFile(parent, parent.PackageName + ".fileprovider", imageFile));
                            }
                            else
                            {
                                camIntent = null;
                            }
                        }

                        // create file browser intent
                        var fileIntent = new Intent(Intent.ActionGetContent);
                        fileIntent.AddCategory(Intent.CategoryOpenable);
                        // An intent takes one MIME type: any, narrowed to images and audio by
                        // the extra.
                        fileIntent.SetType("*/*");
                        fileIntent.PutExtra(Intent.ExtraMimeTypes, new string[] { "image/*", "audio/*" });
                        // set chooser intent
                        var chooserIntent = new Intent(Intent.ActionChooser);
                        // The file browser is the chooser's main intent and the camera is an extra
                        // entry in the list; the system chooser shows the title.
                        chooserIntent.PutExtra(Intent.ExtraIntent, fileIntent);
                        chooserIntent.PutExtra(Intent.ExtraTitle, "Upload");
                        if (camIntent != null)
                        {
                            chooserIntent.PutExtra(Intent.ExtraInitialIntents, new IParcelable[] { camIntent });
                        }
                        else
                        {
                            chooserIntent.PutExtra(Intent.ExtraInitialIntents, new IParcelable[] { });
                        }
                        // WebPageView stores OnFileChooserResult and calls it from
                        // OnActivityResult.
                        parent.StartActivity(chooserIntent, FILE_CHOOSER_REQ, OnFileChooserResult);

                        // True tells the WebView that the kept callback will be answered.
                        return true;
                    }
                    else
                    {
                        RequestPermissions();
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// CreateTempFile adds a random part between the timestamped prefix and .jpg in the
            /// public Pictures folder, so files made in the same second do not collide; it throws
            /// IOException when the file cannot be created.
            /// </summary>
            private File CreateImage()
            {
                string timeStamp = new SimpleDateFormat("yyyyMMdd_HHmmss").Format(new Date());
                string imageFileName = "d_ac_img_" + timeStamp + "_";
                File storageDir = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures);
                return File.CreateTempFile(imageFileName, ".jpg", storageDir);
            }

            private bool CheckPermission(int permission)
            {
                // Checks grants against the top activity, or against the application context when
                // no activity is on top; an unknown value counts as not granted.
                var context = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity ?? Application.Context;
                if (context == null)
                {
                    return false;
                }

                switch (permission)
                {
                    case ((int)Permission.Write):
                    {
                        return AndroidX.Core.Content.ContextCompat.CheckSelfPermission(context, Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted;
                    }

                    case ((int)Permission.Camera):
                    {
                        return AndroidX.Core.Content.ContextCompat.CheckSelfPermission(context, Android.Manifest.Permission.Camera) == Android.Content.PM.Permission.Granted;
                    }
                    default:
                    {
                        return false;
                    }
                }
            }

            /// <summary>
            /// Asks only for what is missing: all three when neither write nor camera is granted,
            /// write with read when only write is missing, and camera alone when only camera is
            /// missing; nothing is asked without a top activity.
            /// </summary>
            private void RequestPermissions()
            {
                var writePerm = Android.Manifest.Permission.WriteExternalStorage;
                var readPerm  = Android.Manifest.Permission.ReadExternalStorage;
                var cameraPerm  = Android.Manifest.Permission.Camera;
                var permList    = new string[] { writePerm, readPerm, cameraPerm };

                Activity parentActivity =
                    Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;

                if (parentActivity == null)
                {
                    return;
                }

                if (!CheckPermission((int)Permission.Write) && !(CheckPermission((int)Permission.Camera)))
                {
                    AndroidX.Core.App.ActivityCompat.RequestPermissions(parentActivity, permList, PERM_REQ);
                }
                else
                {
                    if (!CheckPermission((int)Permission.Write))
                    {
                        AndroidX.Core.App.ActivityCompat.RequestPermissions(parentActivity, new string[] { writePerm, readPerm }, PERM_REQ);
                    }
                    else
                    {
                        if (!CheckPermission((int)Permission.Camera))
                        {
                            AndroidX.Core.App.ActivityCompat.RequestPermissions(parentActivity, new string[] { cameraPerm }, PERM_REQ);
                        }
                    }
                }
            }

            /// <summary>
            /// The Lollipop branch gives the page an array of URIs, and the older branch a single
            /// URI.
            /// </summary>
            private void OnFileChooserResult(int requestCode, Result resultCode, Intent data)
            {
                if ((int) Build.VERSION.SdkInt >= (int) BuildVersionCodes.Lollipop)
                {

                    Android.Net.Uri[] results = null;
                    // A cancel gives the page null, meaning no file was chosen.
                    if (resultCode == Result.Canceled && requestCode == FILE_CHOOSER_REQ)
                    {
                        _filePathCallback.OnReceiveValue(null);
                        return;
                    }

                    // A successful return without data means the camera wrote to the prepared file.
                    if (resultCode == Result.Ok && requestCode == FILE_CHOOSER_REQ)
                    {
                        if (_filePathCallback == null)
                        {
                            return;
                        }

                        // For a camera shot, data or its Data is null and the prepared file is
                        // used; for a picked file, the URI comes from DataString.
                        if (data == null || data.Data == null)
                        {
                            if (_cameraPhotoPath != null)
                            {
                                results = new[] { Android.Net.Uri.Parse(_cameraPhotoPath) };
                            }
                        }
                        else
                        {
                            if (data.DataString != null)
                            {
                                results = new[] { Android.Net.Uri.Parse(data.DataString) };
                            }
                        }
                    }
                    // Any other result code, or an OK result without a usable URI, gives the page
                    // null; clearing the field ends this chooser.
                    _filePathCallback.OnReceiveValue(results);
                    _filePathCallback = null;
                }
                else
                {
                    if (requestCode == FILE_CHOOSER_REQ)
                    {
                        // Only an OK result with data yields a URI.
                        Android.Net.Uri results = data == null || resultCode != Result.Ok
                                                      ? null
                                                      : data.Data;
                        _filePathCallback.OnReceiveValue(results);
                        _filePathCallback = null;
                    }
                }
            }

            #endregion
        }

        #endregion

        #region Nested Type: WebViewClient

        /// <summary>
        /// Maps WebView page events to view-model states and fragment events, holding the fragment
        /// weakly like BaseChromeClient.
        /// </summary>
        public class BaseClient : WebViewClient
        {
            #region Fields

            private WeakReference<WebClientView> _fragment;

            #endregion

            #region Properties

            public WebClientView ControlsView
            {
                get
                {
                    _fragment.TryGetTarget(out var target);

                    return target;
                }

                private set => _fragment = new WeakReference<WebClientView>(value);
            }

            #endregion

            #region Constructor

            public BaseClient(WebClientView parent)
            {
                ControlsView = parent;
            }

            #endregion

            #region Methods

            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);

                if (ControlsView != null)
                {
                    // Each page start sets LOADING and passes its URL to LoadingStarted listeners.
                    ControlsView.ViewModel.ChangeState(Enums.WebViewState.LOADING);
                    ControlsView.LoadingStarted?.Invoke(this, url);
                }
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                if (ControlsView != null)
                {
                    ControlsView.ViewModel.ChangeState(Enums.WebViewState.LOADED);
                    ControlsView.LoadingCompleted?.Invoke(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Older overload, deprecated since API 23; both overloads end in ErrorHandling.
            /// </summary>
            public override void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
            {
                base.OnReceivedError(view, errorCode, description, failingUrl);

                ErrorHandling(errorCode);
            }

            [TargetApi(Value = (int) BuildVersionCodes.M)]
            public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
            {
                base.OnReceivedError(view, request, error);

                // An image or script of the page that fails leaves the page itself loaded.
                if (request.IsForMainFrame)
                    ErrorHandling(error.ErrorCode);
            }

            private void ErrorHandling(ClientError e)
            {
                // Does nothing once the fragment has been collected.
                if (ControlsView != null)
                {
                    ControlsView.ViewModel.ChangeState(Enums.WebViewState.LOADING_FAILED);
                    ControlsView.LoadingFailed?.Invoke(this, e);
                }
            }

            #endregion
        }

        #endregion
    }
}
