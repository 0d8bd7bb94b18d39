using Android.Content.Res;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.TextInputLayout
{
    /// <summary>
    /// Binds an Android.Graphics.Color to the hint text colour.
    /// </summary>
    public class HintTextColorTargetBinding : MvxAndroidTargetBinding
    {
        public HintTextColorTargetBinding(Google.Android.Material.TextField.TextInputLayout target) : base(target) { }

        public override Type TargetType => typeof(Android.Graphics.Color);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is Google.Android.Material.TextField.TextInputLayout inputLayout))
                return;

            // A null or non-Color value throws on the cast.
            inputLayout.HintTextColor = ColorStateList.ValueOf((Android.Graphics.Color)value);
        }
    }
}
