// Stands in for Mono.Android's Android.Widget.TextView. Nothing is drawn here; the text is kept, and
// the keyboard's action key raises EditorAction.
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public TextView()
        {
        }

        public TextView(Android.Content.Context context, Android.Util.IAttributeSet attrs)
        {
        }

        public string Text { get; set; }

        public string Hint { get; set; }

        /// <summary>
        /// Nobody types here, so the text-change events are never raised.
        /// </summary>
        public event EventHandler TextChanged
        {
            add { }
            remove { }
        }

        public event EventHandler AfterTextChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// The buffer type is ignored here.
        /// </summary>
        public void SetText(string text, BufferType type)
        {
            Text = text;
        }

        /// <summary>
        /// Unlike Android, where Text and TextFormatted read the same content, here they are kept
        /// apart.
        /// </summary>
        public Java.Lang.ICharSequence TextFormatted { get; set; }

        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }

        public void SetLinkTextColor(Color color)
        {
        }

        public Typeface Typeface { get; set; }

        public void SetMaxLines(int maxLines)
        {
        }

        public void SetTextColor(Color color)
        {
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
        }
    
        public sealed class BufferType : Java.Lang.Object
        {
            private BufferType()
            {
            }

            public static BufferType Normal { get; } = new BufferType();
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(Android.Views.InputMethods.ImeAction actionId)
            {
                ActionId = actionId;
            }

            public Android.Views.InputMethods.ImeAction ActionId { get; }

            public bool Handled { get; set; }
        }
    }
}
