// Stands in for Mono.Android's Android.Views.SoftInput.
namespace Android.Views
{
    public enum SoftInput
    {
        AdjustPan = 0x20
    }
}
