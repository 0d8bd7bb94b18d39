// Stands in for MvvmCross's reading of its layout attributes. Layouts are not inflated here, so a
// view has no MvxItemTemplate: 0.
using global::Android.Content;
using global::Android.Util;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public static class MvxAttributeHelpers
    {
        public static int ReadListItemTemplateId(Context context, IAttributeSet attrs)
        {
            return 0;
        }
    }
}
