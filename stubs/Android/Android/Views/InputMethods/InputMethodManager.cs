// Stands in for Mono.Android's Android.Views.InputMethods.InputMethodManager. There is no soft
// keyboard here, so hiding it does nothing.
using Android.OS;

namespace Android.Views.InputMethods
{
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            return false;
        }
    }
}
