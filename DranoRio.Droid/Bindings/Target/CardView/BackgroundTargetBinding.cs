using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.CardView
{
    /// <summary>
    /// Binds an Android.Graphics.Color to the card's background.
    /// </summary>
    public class BackgroundTargetBinding : MvxAndroidTargetBinding
    {
        public BackgroundTargetBinding(AndroidX.CardView.Widget.CardView target) : base(target) { }

        public override Type TargetType => typeof(Android.Graphics.Color);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is AndroidX.CardView.Widget.CardView cardView))
                return;

            // A null or non-Color value throws on the cast.
            cardView.SetCardBackgroundColor((Android.Graphics.Color)value);
        }
    }
}
