/*
 * Applies a bound Android Color as the background tint of an ImageButton, using one color for all
 * of its states.
 */
using Android.Content.Res;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.ImageButton
{
    public class BackgroundTargetBinding : MvxAndroidTargetBinding
    {
        public BackgroundTargetBinding(Android.Widget.ImageButton target) : base(target) { }

        public override Type TargetType => typeof(Android.Widget.ImageButton);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is Android.Widget.ImageButton imageButton))
                return;

            // The unboxing cast throws if the bound value is null or is not an
            // Android.Graphics.Color.
            imageButton.BackgroundTintList = ColorStateList.ValueOf((Android.Graphics.Color)value);
        }
    }
}
