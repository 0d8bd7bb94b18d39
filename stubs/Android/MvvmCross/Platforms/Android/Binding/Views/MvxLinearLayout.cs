// Stands in for MvvmCross's bindable LinearLayout widget, named in layouts. Nothing is drawn here.
namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxLinearLayout : global::Android.Views.ViewGroup
    {
    }
}
