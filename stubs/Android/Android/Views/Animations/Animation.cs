// Stands in for Mono.Android's Android.Views.Animations.Animation. There is no frame clock here,
// so a started animation ends at once.
using System;

namespace Android.Views.Animations
{
    public abstract class Animation : Java.Lang.Object
    {
        public event EventHandler AnimationEnd;

        public long Duration { get; set; }

        public bool FillAfter { get; set; }

        internal void Run()
        {
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }
    }
}
