// Stands in for Mono.Android's Android.Widget.RadioButton.
namespace Android.Widget
{
    public class RadioButton : CompoundButton
    {
    }
}
