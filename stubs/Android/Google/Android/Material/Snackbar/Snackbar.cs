// Stands in for Material's Snackbar. A banner is screen output: showing it prints its text and, as
// on Android, adds its view (a layout with the text) to the view it was made for, here the
// activity's content view, with that parent's layout parameters (a FrameLayout's, unless the
// parent is a CoordinatorLayout). It stays until dismissed, or until its duration in
// milliseconds has passed.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Views;
using Android.Widget;
using AndroidX.CoordinatorLayout.Widget;
using Java.Lang;

namespace Google.Android.Material.Snackbar
{
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;

        private const int DismissEventTimeout = 2;
        private const int DismissEventManual = 3;

        private readonly List<Callback> _callbacks = new List<Callback>();
        private readonly ViewGroup _parent;
        private readonly ICharSequence _text;
        private readonly int _duration;
        private Callback _callback;

        private Snackbar(View parent, ICharSequence text, int duration)
        {
            _parent = parent as ViewGroup;
            _text = text;
            _duration = duration;
            ((ViewGroup)View).AddView(new TextView { Text = text.ToString() });
            View.LayoutParameters = _parent is CoordinatorLayout ? new CoordinatorLayout.LayoutParams() : new FrameLayout.LayoutParams();
        }

        public View View { get; } = new SnackbarLayout();

        public bool IsShown { get; private set; }

        public bool IsShownOrQueued => IsShown;

        public static Snackbar Make(View view, ICharSequence text, int duration)
        {
            return new Snackbar(view, text, duration);
        }

        public Snackbar AddCallback(Callback callback)
        {
            _callbacks.Add(callback);
            return this;
        }

        public Snackbar SetCallback(Callback callback)
        {
            _callback = callback;
            return this;
        }

        public void Show()
        {
            IsShown = true;
            _parent?.AddView(View);
            Console.WriteLine($"Snackbar: {_text}");
            if (_duration > 0)
            {
                Task.Delay(_duration).ContinueWith(_ => Dismiss(DismissEventTimeout));
            }
        }

        public void Dismiss()
        {
            Dismiss(DismissEventManual);
        }

        private void Dismiss(int dismissEvent)
        {
            lock (_callbacks)
            {
                if (!IsShown)
                {
                    return;
                }
                IsShown = false;
            }
            _parent?.RemoveView(View);

            _callback?.OnDismissed(this, dismissEvent);
            _callbacks.ForEach(callback => callback.OnDismissed(this, dismissEvent));
        }

        public class SnackbarLayout : ViewGroup
        {
        }

        public class Callback : Java.Lang.Object
        {
            public virtual void OnDismissed(Snackbar transientBottomBar, int e)
            {
            }
        }
    }
}
