// Stands in for Mono.Android's Android.Views.Accessibility.AccessibilityManager. No accessibility
// service runs here, so it is not enabled and an event sent goes nowhere.
namespace Android.Views.Accessibility
{
    public class AccessibilityManager : Java.Lang.Object
    {
        public bool IsEnabled => false;

        public void SendAccessibilityEvent(AccessibilityEvent e)
        {
        }
    }
}
