using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.DiscreteSeekBar
{
    /// <summary>
    /// Binds an int to the seek bar's progress, both ways: a drag by the user is reported back,
    /// while progress set from the view model is not echoed.
    /// </summary>
    public class ProgressTargetBinding : MvxAndroidTargetBinding
    {
        public ProgressTargetBinding(AndroidX.AppCompat.Widget.AppCompatSeekBar target) : base(target) { }

        public override Type TargetType => typeof(int);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        public override void SubscribeToEvents()
        {
            if (Target is AndroidX.AppCompat.Widget.AppCompatSeekBar seekBar)
                seekBar.ProgressChanged += OnProgressChanged;
        }

        private void OnProgressChanged(object sender, Android.Widget.SeekBar.ProgressChangedEventArgs e)
        {
            if (e.FromUser)
                FireValueChanged(e.Progress);
        }

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is AndroidX.AppCompat.Widget.AppCompatSeekBar seekBar))
                return;

            seekBar.Progress = (int)value;
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (Target is AndroidX.AppCompat.Widget.AppCompatSeekBar seekBar)
                    seekBar.ProgressChanged -= OnProgressChanged;
            }

            base.Dispose(isDisposing);
        }
    }
}
