// Stands in for Mono.Android's Android.Views.LayoutInflater. Layouts are not inflated here.
namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
    }
}
