/*
 * Loads a bound Asset into a PhotoView without blocking the UI thread. A placeholder appears at
 * once. FFImageLoading then decodes the asset on a worker task, downsampled to about 550 by 550,
 * and the bitmap is posted back to the main looper. The view and the drawable are both held
 * through weak references, so if either has been collected by then, the result is dropped. A null
 * asset leaves the view unchanged.
 */
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using DranoRio.Droid.Utils.Extensions;
using DranoRio.Models.Entities.System;
using FFImageLoading;
using FFImageLoading.Drawables;
using ImageViews.Photo;
using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Binding.Target;
using System;
using System.Threading.Tasks;

namespace DranoRio.Droid.Bindings.Target.ImageView
{
    public class PhotoViewTargetBinding : MvxAndroidTargetBinding<PhotoView, Asset>
    {
        public PhotoViewTargetBinding(PhotoView target) : base(target) { }

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(PhotoView target, Asset value)
        {
            if (value == null)
                return;
            
            // The placeholder shows while the load runs, so a reused view does not keep showing
            // its previous image.
            target.SetImageResource(Resource.Drawable.photos_placeholder);
            target.SetScaleType(Android.Widget.ImageView.ScaleType.FitCenter);
            
            // A weak reference lets the view be collected if it goes away before the load
            // finishes.
            var weakPhoto = new WeakReference<PhotoView>(target);

            Task.Run(async () =>
            {
                try
                {
                    // The load is retried up to three times, one second apart. Errors are logged
                    // by the Error callback, and an exception reaching this await is logged by the
                    // catch below.
                    var drawable = await ImageService.Instance
                                              .LoadAsset(value)
                                              .DownSample(550, 550, false)
                                              .Error(ex => Mvx.IoCProvider.Resolve<IMvxLog>().Trace(ex.Message))
                                              .Retry(3, 1000)
                                              .AsBitmapDrawableAsync();

                    var weakNativeBitmap = new WeakReference<SelfDisposingBitmapDrawable>(drawable);

                    // The bitmap must be set on the UI thread, so the result is posted to the main
                    // looper.
                    new Handler(Looper.MainLooper).Post(() =>
                    {
                        weakPhoto.TryGetTarget(out PhotoView p);
                        weakNativeBitmap.TryGetTarget(out SelfDisposingBitmapDrawable d);

                        if (p != null && d != null)
                        {
                            // A zero handle means the Java object behind the wrapper has been
                            // released. The bitmap is only applied when both view and drawable are
                            // still alive, and the drawable wrapper is disposed after its bitmap
                            // is handed over.
                            if (p.Handle != IntPtr.Zero && d.Handle != IntPtr.Zero)
                            {
                                p.SetImageBitmap(d.Bitmap);
                                d.Dispose();
                            }
                        }
                    });
                }
                catch (Exception exception)
                {
                    Mvx.IoCProvider.Resolve<IMvxLog>().ErrorException("ImageService", exception);
                }
            });
        }
    }
}
