using FenbeFen.Libraries.Droid.Compat;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.ProgressBar
{
    /// <summary>
    /// Binds an Android.Graphics.Color to the progress bar's tint.
    /// </summary>
    public class ProgressColorTargetBinding : MvxAndroidTargetBinding
    {
        public ProgressColorTargetBinding(Android.Widget.ProgressBar target) : base(target) { }

        public override Type TargetType => typeof(Android.Graphics.Color);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is Android.Widget.ProgressBar progressBar))
                return;

            // A null or non-Color value throws on the cast.
            progressBar.SetProgressBarTint((Android.Graphics.Color)value);
        }
    }
}
