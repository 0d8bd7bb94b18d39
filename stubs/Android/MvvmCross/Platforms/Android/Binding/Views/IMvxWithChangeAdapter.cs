// Stands in for MvvmCross's view that follows its adapter's item changes.
using System.Collections.Specialized;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public interface IMvxWithChangeAdapter
    {
        void AdapterOnDataSetChanged(object sender, NotifyCollectionChangedEventArgs eventArgs);
    }
}
