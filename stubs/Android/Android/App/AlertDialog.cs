// Stands in for Mono.Android's Android.App.AlertDialog. A dialog is screen output: showing it
// prints its title and message.
using System;
using Android.Content;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        private readonly string _title;
        private readonly string _message;

        private AlertDialog(string title, string message)
        {
            _title = title;
            _message = message;
        }

        public bool IsShowing { get; private set; }

        public void Show()
        {
            IsShowing = true;
            Console.WriteLine($"Dialog: {_title}: {_message}");
        }

        public void Dismiss()
        {
            IsShowing = false;
        }

        public class Builder : Java.Lang.Object
        {
            private string _title;
            private string _message;

            public Builder(Context context)
            {
            }

            public Builder SetCancelable(bool cancelable)
            {
                return this;
            }

            public Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _message = message;
                return this;
            }

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return this;
            }

            public AlertDialog Create()
            {
                return new AlertDialog(_title, _message);
            }
        }
    }
}
