// Stands in for Mono.Android's Android.Views.MotionEvent: a touch.
namespace Android.Views
{
    public class MotionEvent : Java.Lang.Object
    {
    }
}
