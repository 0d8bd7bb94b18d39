// Stands in for Mono.Android's Android.App.Dialog: a dialog window.
namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
    }
}
