using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.TextView
{
    /// <summary>
    /// Binds an Android.Graphics.Color to the colour of the text's links.
    /// </summary>
    public class LinkColorTargetBinding : MvxAndroidTargetBinding
    {
        public LinkColorTargetBinding(Android.Widget.TextView target) : base(target) { }

        public override Type TargetType => typeof(Android.Graphics.Color);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is Android.Widget.TextView textView))
                return;

            // A null or non-Color value throws on the cast.
            textView.SetLinkTextColor((Android.Graphics.Color)value);
        }
    }
}
