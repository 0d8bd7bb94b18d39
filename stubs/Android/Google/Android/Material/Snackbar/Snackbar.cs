// Stands in for Material's Snackbar. A banner is screen output: showing it prints its text. It
// stays until dismissed, or until its duration in milliseconds has passed.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Views;
using Java.Lang;

namespace Google.Android.Material.Snackbar
{
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;

        private const int DismissEventTimeout = 2;
        private const int DismissEventManual = 3;

        private readonly List<Callback> _callbacks = new List<Callback>();
        private readonly ICharSequence _text;
        private readonly int _duration;
        private Callback _callback;

        private Snackbar(View parent, ICharSequence text, int duration)
        {
            _text = text;
            _duration = duration;
        }

        public View View { get; } = new ViewGroup();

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

            _callback?.OnDismissed(this, dismissEvent);
            _callbacks.ForEach(callback => callback.OnDismissed(this, dismissEvent));
        }

        public class Callback : Java.Lang.Object
        {
            public virtual void OnDismissed(Snackbar transientBottomBar, int e)
            {
            }
        }
    }
}
