// Stands in for Mono.Android's Android.Widget.CheckBox.
namespace Android.Widget
{
    public class CheckBox : CompoundButton
    {
    }
}
