// Stands in for MvvmCross's binding inflation. Layouts are not inflated here (aapt checks them at
// build time), so the view is an empty container with no children to look up.
using global::Android.Views;
using global::Android.Widget;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            return new FrameLayout();
        }
    }
}
