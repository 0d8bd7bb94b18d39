/*
 * Pushes a bool onto a MaterialButton's Checked state, one way; a toggle made by the user is not
 * reported back, since no button event is subscribed.
 */
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.MaterialButton
{
    /// <summary>
    /// Binds a bool to the button's checked (toggled) state.
    /// </summary>
    public class ToggleTargetBinding : MvxAndroidTargetBinding
    {
        public ToggleTargetBinding(Google.Android.Material.Button.MaterialButton target) : base(target) { }

        public override Type TargetType => typeof(bool);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is Google.Android.Material.Button.MaterialButton button))
                return;

            // A null or non-bool value throws on the unboxing cast.
            button.Checked = (bool)value;
        }
    }
}
