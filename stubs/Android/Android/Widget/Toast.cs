// Stands in for Mono.Android's Android.Widget.Toast. A toast is screen output: showing it
// prints its text.
using System;
using Android.Content;

namespace Android.Widget
{
    public class Toast : Java.Lang.Object
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            Console.WriteLine($"Toast: {_text}");
        }
    }
}
