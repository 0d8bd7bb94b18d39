/*
 * Pushes a bool from the view model onto a CheckedTextView's Checked state, one way only: a tap on
 * the view is never sent back, as no view event is subscribed.
 */
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.CheckedTextView
{
    /// <summary>
    /// Binds a bool to the view's checked state.
    /// </summary>
    public class CheckedTargetBinding : MvxAndroidTargetBinding
    {
        public CheckedTargetBinding(Android.Widget.CheckedTextView target) : base(target) { }

        public override Type TargetType => typeof(bool);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            // A null target, or one of another type, is skipped without error.
            if (!(target is Android.Widget.CheckedTextView checkedTextView))
                return;

            // A null or non-bool value throws on the unboxing cast.
            checkedTextView.Checked = (bool)value;
        }
    }
}
