// Stands in for MvvmCross's bindable GridView widget, named in layouts. Nothing is drawn here.
namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxGridView : global::Android.Views.ViewGroup
    {
    }
}
