// Stands in for MvvmCross's bindable ListView widget, named in layouts. Nothing is drawn here.
namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxListView : global::Android.Views.ViewGroup
    {
    }
}
