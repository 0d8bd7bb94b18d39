// Stands in for MvvmCross's update of a bound view group's children from an item change. Item
// views are not inflated here, so the children stay as they are.
using System.Collections.Specialized;
using global::Android.Views;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public static class MvxViewGroupExtensions
    {
        public static void UpdateDataSetFromChange(this ViewGroup viewGroup, object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
        }
    }
}
