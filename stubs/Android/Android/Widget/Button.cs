// Stands in for Mono.Android's Android.Widget.Button.
namespace Android.Widget
{
    public class Button : TextView
    {
    }
}
