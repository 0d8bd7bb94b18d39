/*
 * Shows a drawable resource in an ImageView, looked up by the name given as the bound string.
 */
using Android.Content;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.ImageView
{
    public class VectorDrawableTargetBinding : MvxAndroidTargetBinding
    {
        public VectorDrawableTargetBinding(Android.Widget.ImageView target) : base(target) { }

        public override Type TargetType => typeof(string);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is Android.Widget.ImageView imageView))
                return;

            // A null value keeps the current image instead of clearing it.
            if (value == null)
                return;

            Context context = imageView.Context;
            // The name is used as given, with no lowercasing, so it must match the resource name
            // exactly. An unknown name gives id 0, and that 0 is passed on to SetImageResource.
            var id = context.Resources.GetIdentifier(value.ToString(), "drawable", context.PackageName);
            imageView.SetImageResource(id);
        }
    }
}
