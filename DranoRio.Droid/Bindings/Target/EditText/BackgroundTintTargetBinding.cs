/*
 * Sets the background tint of an AppCompatEditText from a bound Android Color, using that one
 * color for every view state.
 */
using AndroidX.AppCompat.Widget;
using Android.Content.Res;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.EditText
{
    public class BackgroundTintTargetBinding : MvxAndroidTargetBinding
    {
        public BackgroundTintTargetBinding(AppCompatEditText target) : base(target) { }

        public override Type TargetType => typeof(AppCompatEditText);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is AppCompatEditText appCompatEditText))
                return;

            // The value is unboxed as Android.Graphics.Color, so a bound null or a value of any
            // other type throws at this cast.
            appCompatEditText.BackgroundTintList = ColorStateList.ValueOf((Android.Graphics.Color)value);
        }
    }
}
