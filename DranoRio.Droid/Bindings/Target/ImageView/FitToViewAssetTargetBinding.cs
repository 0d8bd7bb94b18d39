/*
 * Loads a bound Asset into an MvxCachedImageView through FFImageLoading, down-sampled to the
 * view's size, one way; failures are logged, not thrown.
 */
using DranoRio.Droid.Utils.Extensions;
using DranoRio.Models.Entities.System;
using FFImageLoading;
using FFImageLoading.Cross;
using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android.Binding.Target;

namespace DranoRio.Droid.Bindings.Target.ImageView
{
    /// <summary>
    /// Loads an Asset into the image view, down-sampled to the view's current size.
    /// </summary>
    public class FitToViewAssetTargetBinding : MvxAndroidTargetBinding<MvxCachedImageView, Asset>
    {
        public FitToViewAssetTargetBinding(MvxCachedImageView target) : base(target) { }

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(MvxCachedImageView target, Asset value)
        {
            // A null Asset keeps the image already shown.
            if (value == null)
                return;

            // Width and Height are read when the value is set, so a later resize does not reload;
            // false forbids upscaling, e.g. a 2000x1000 image goes into a 400x200 view at 400x200,
            // while a 100x50 one stays 100x50.
            ImageService.Instance
                        .LoadAsset(value)
                        .DownSample(target.Width, target.Height, false)
                        .Error(ex => Mvx.IoCProvider.Resolve<IMvxLog>().Trace(ex.Message))
                        .Into(target);
        }
    }
}
