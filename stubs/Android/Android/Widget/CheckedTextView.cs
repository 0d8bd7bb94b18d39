// Stands in for Mono.Android's Android.Widget.CheckedTextView.
namespace Android.Widget
{
    public class CheckedTextView : TextView
    {
        public bool Checked { get; set; }
    }
}
