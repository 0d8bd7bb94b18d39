// Stands in for MvvmCross's recycler adapter: the bound items, one view holder per item. The
// item template is not inflated here.
using System.Collections;
using System.Linq;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace MvvmCross.DroidX.RecyclerView
{
    public class MvxRecyclerAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            BindingContext = bindingContext;
        }

        protected IMvxAndroidBindingContext BindingContext { get; }

        public IEnumerable ItemsSource { get; set; }

        public override int ItemCount => ItemsSource?.Cast<object>().Count() ?? 0;

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
        }
    }
}
