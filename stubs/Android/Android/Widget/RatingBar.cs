// Stands in for Mono.Android's Android.Widget.RatingBar. Nobody rates here, so RatingBarChange is
// never raised.
using System;

namespace Android.Widget
{
    public class RatingBar : ProgressBar
    {
        public event EventHandler RatingBarChange
        {
            add { }
            remove { }
        }

        public float Rating { get; set; }
    }
}
