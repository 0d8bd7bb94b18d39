// Stands in for Mono.Android's Android.Views.ViewPropertyAnimator. Nothing is drawn here, so an
// animation ends at once: the view takes the end value and the end action runs.
using System;

namespace Android.Views
{
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View _view;

        public ViewPropertyAnimator(View view)
        {
            _view = view;
        }

        public ViewPropertyAnimator Alpha(float value)
        {
            _view.Alpha = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration)
        {
            return this;
        }

        public ViewPropertyAnimator WithEndAction(Action action)
        {
            action();
            return this;
        }
    }
}
