// Stands in for MvvmCross's bindable RecyclerView, named in layouts: its adapter can be replaced.
// Nothing is drawn here.
using AndroidX.RecyclerView.Widget;

namespace MvvmCross.DroidX.RecyclerView
{
    public class MvxRecyclerView : AndroidX.RecyclerView.Widget.RecyclerView
    {
        public MvxRecyclerAdapter Adapter { get; set; }

        /// <summary>
        /// The adapter's items; without an adapter there are none.
        /// </summary>
        public System.Collections.IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set
            {
                if (Adapter != null)
                {
                    Adapter.ItemsSource = value;
                }
            }
        }

        public override Adapter GetAdapter()
        {
            return Adapter;
        }
    }
}
