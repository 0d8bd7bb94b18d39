// Stands in for Mono.Android's Android.Widget.EditText.
namespace Android.Widget
{
    public class EditText : TextView
    {
    }
}
