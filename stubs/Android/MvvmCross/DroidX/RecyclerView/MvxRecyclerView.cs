// Stands in for MvvmCross's bindable RecyclerView, named in layouts. Nothing is drawn here.
namespace MvvmCross.DroidX.RecyclerView
{
    public class MvxRecyclerView : global::Android.Views.ViewGroup
    {
    }
}
