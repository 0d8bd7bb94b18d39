// Stands in for AndroidX.AppCompat's Toolbar. Nothing is drawn here.
namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : Android.Views.ViewGroup
    {
    }
}
