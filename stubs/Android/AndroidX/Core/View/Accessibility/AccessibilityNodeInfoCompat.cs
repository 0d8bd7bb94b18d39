// Stands in for AndroidX.Core's AccessibilityNodeInfoCompat: what accessibility services read of a
// view.
namespace AndroidX.Core.View.Accessibility
{
    public class AccessibilityNodeInfoCompat : Java.Lang.Object
    {
    }
}
