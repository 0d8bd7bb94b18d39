// Stands in for Mono.Android's Android.Widget.Switch.
namespace Android.Widget
{
    public class Switch : CompoundButton
    {
    }
}
