// Stands in for MvvmCross's bindable RecyclerView, named in layouts: its adapter can be replaced.
// Nothing is drawn here.
using AndroidX.RecyclerView.Widget;

namespace MvvmCross.DroidX.RecyclerView
{
    public class MvxRecyclerView : AndroidX.RecyclerView.Widget.RecyclerView
    {
        public MvxRecyclerAdapter Adapter { get; set; }

        public override Adapter GetAdapter()
        {
            return Adapter;
        }
    }
}
