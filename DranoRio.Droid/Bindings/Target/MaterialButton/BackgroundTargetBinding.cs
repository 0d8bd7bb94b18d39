/*
 * Sets a MaterialButton's background tint from a bound colour, one way; the colour becomes a
 * single-state ColorStateList, so every button state shares it.
 */
using Android.Content.Res;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.MaterialButton
{
    public class BackgroundTargetBinding : MvxAndroidTargetBinding
    {
        public BackgroundTargetBinding(Google.Android.Material.Button.MaterialButton target) : base(target) { }

        public override Type TargetType => typeof(Android.Graphics.Color);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            // A null target, or one of another type, is skipped.
            if (!(target is Google.Android.Material.Button.MaterialButton button))
                return;

            // A null or non-Color value throws on the cast.
            button.BackgroundTintList = ColorStateList.ValueOf((Android.Graphics.Color)value);
        }
    }
}
