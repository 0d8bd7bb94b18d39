// Stands in for AndroidX.Fragment's DialogFragment.
using System;
using Android.OS;
using Android.Runtime;

namespace AndroidX.Fragment.App
{
    public class DialogFragment : Fragment
    {
        public DialogFragment()
        {
        }

        public DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool Cancelable { get; set; } = true;

        public int Style { get; private set; }

        public int Theme { get; private set; }

        public void SetStyle(int style, int theme)
        {
            Style = style;
            Theme = theme;
        }

        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // AndroidX builds a dialog from the context and Theme; this stub returns null.
            return null;
        }
    }
}
