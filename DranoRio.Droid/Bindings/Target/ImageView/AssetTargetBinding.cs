/*
 * Starts an FFImageLoading load from a bound Asset into an MvxCachedImageView, one way; a failed
 * load is written to the MvvmCross log instead of being thrown.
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
    /// Loads an Asset into the image view at its full size.
    /// </summary>
    public class AssetTargetBinding : MvxAndroidTargetBinding<MvxCachedImageView, Asset>
    {
        public AssetTargetBinding(MvxCachedImageView target) : base(target) { }

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(MvxCachedImageView target, Asset value)
        {
            // A null Asset keeps the image already shown, so nothing is cleared.
            if (value == null)
                return;

            // The Error callback logs only the exception message at trace level, resolving the
            // logger from the IoC container each time a load fails.
            ImageService.Instance
                        .LoadAsset(value)
                        .Error(ex => Mvx.IoCProvider.Resolve<IMvxLog>().Trace(ex.Message))
                        .Into(target);
        }
    }
}
