// Stands in for Mono.Android's Android.Widget.SeekBar: setting the progress raises ProgressChanged,
// as a drag by the user does with FromUser set.
using System;
using Android.Content.Res;

namespace Android.Widget
{
    public class SeekBar : ProgressBar
    {
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public ColorStateList ThumbTintList { get; set; }

        public override int Progress
        {
            get => base.Progress;
            set => SetProgress(value, false);
        }

        public void SetProgress(int progress, bool fromUser)
        {
            base.Progress = progress;
            // Android raises this only when the clamped value changes; this stub raises it on
            // every call, with the value unclamped.
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, fromUser));
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; }

            public int Progress { get; }

            public bool FromUser { get; }
        }
    }
}
