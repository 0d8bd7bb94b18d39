// Stands in for Mono.Android's Android.App.AlertDialog. A dialog is screen output: showing it
// prints its title and message, its single- or multi-choice items (position, checked mark, text)
// and its buttons, and the user's answer is read from standard input, as the Acr dialogs stand-in
// reads its answers. With items, one line names positions (separated by commas or spaces): a
// multi-choice item named is toggled, a single-choice one is chosen and marked, each going to the
// items' handler; with buttons, the next line presses the button whose text it is ("y", "yes" or
// "ok" press the positive one). The dialog is then dismissed. No input, or an answer that names no
// item or button, chooses nothing and presses none.
using System;
using System.Linq;
using Acr.UserDialogs;
using Android.Content;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        private const int ButtonPositive = -1;
        private const int ButtonNegative = -2;

        private string _title;
        private string _message;
        private string[] _items;
        private bool[] _checkedItems;
        private EventHandler<DialogMultiChoiceClickEventArgs> _onItemToggled;
        private EventHandler<DialogClickEventArgs> _onItemChosen;
        private string _positiveText;
        private EventHandler<DialogClickEventArgs> _onPositive;
        private string _negativeText;
        private EventHandler<DialogClickEventArgs> _onNegative;

        private AlertDialog()
        {
        }

        public bool IsShowing { get; private set; }

        public override void Show()
        {
            base.Show();
            IsShowing = true;
            Console.WriteLine($"Dialog: {_title}: {_message}");
            if (_items != null)
            {
                for (var i = 0; i < _items.Length; i++)
                {
                    Console.WriteLine($"  {i} [{(_checkedItems[i] ? "x" : " ")}] {_items[i]}");
                }
                foreach (var position in (Console.In.ReadLine() ?? string.Empty).Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!int.TryParse(position, out var which) || which < 0 || which >= _items.Length)
                    {
                        continue;
                    }
                    if (_onItemChosen != null)
                    {
                        Array.Clear(_checkedItems);
                        _checkedItems[which] = true;
                        _onItemChosen(this, new DialogClickEventArgs(which));
                    }
                    else
                    {
                        _checkedItems[which] = !_checkedItems[which];
                        _onItemToggled?.Invoke(this, new DialogMultiChoiceClickEventArgs(which, _checkedItems[which]));
                    }
                }
            }
            if (_positiveText != null || _negativeText != null)
            {
                Console.WriteLine($"  [{_positiveText}] / [{_negativeText}]");
                var answer = Console.In.ReadLine()?.Trim() ?? string.Empty;
                if (answer.Equals(_negativeText, StringComparison.OrdinalIgnoreCase))
                {
                    _onNegative?.Invoke(this, new DialogClickEventArgs(ButtonNegative));
                }
                else if (ConsoleUserDialogs.Confirms(answer, _positiveText))
                {
                    _onPositive?.Invoke(this, new DialogClickEventArgs(ButtonPositive));
                }
            }
            Dismiss();
        }

        public void Dismiss()
        {
            IsShowing = false;
        }

        /// <summary>
        /// Sets up the one dialog that Create returns.
        /// </summary>
        public class Builder : Java.Lang.Object
        {
            private readonly AlertDialog _dialog = new AlertDialog();

            public Builder(Context context)
            {
            }

            public Builder SetCancelable(bool cancelable)
            {
                return this;
            }

            public Builder SetTitle(string title)
            {
                _dialog._title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _dialog._message = message;
                return this;
            }

            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog._items = items;
                _dialog._checkedItems = Enumerable.Range(0, items.Length).Select(i => i == checkedItem).ToArray();
                _dialog._onItemChosen = handler;
                return this;
            }

            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> handler)
            {
                _dialog._items = items;
                _dialog._checkedItems = checkedItems;
                _dialog._onItemToggled = handler;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog._positiveText = text;
                _dialog._onPositive = handler;
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog._negativeText = text;
                _dialog._onNegative = handler;
                return this;
            }

            public AlertDialog Create()
            {
                return _dialog;
            }
        }
    }
}
