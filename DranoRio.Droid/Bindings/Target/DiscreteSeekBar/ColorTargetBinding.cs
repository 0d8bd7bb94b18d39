/*
 * Tints an AppCompatSeekBar's progress line and thumb with one bound colour, one way from the view
 * model; no seek bar events are watched.
 */
using Android.Content.Res;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.DiscreteSeekBar
{
    /// <summary>
    /// Binds an Android.Graphics.Color to the seek bar's progress line and thumb.
    /// </summary>
    public class ColorTargetBinding : MvxAndroidTargetBinding
    {
        public ColorTargetBinding(AndroidX.AppCompat.Widget.AppCompatSeekBar target) : base(target) { }

        public override Type TargetType => typeof(Android.Graphics.Color);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is AndroidX.AppCompat.Widget.AppCompatSeekBar seekBar))
                return;

            // A single-colour ColorStateList applies to every state, so pressed, focused and
            // disabled all look the same; a null or non-Color value throws on the cast.
            var tint = ColorStateList.ValueOf((Android.Graphics.Color)value);
            // Both tints take the same list, so the line and the thumb always match.
            seekBar.ProgressTintList = tint;
            seekBar.ThumbTintList = tint;
        }
    }
}
