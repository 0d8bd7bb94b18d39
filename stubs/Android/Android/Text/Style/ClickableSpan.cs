// Stands in for Mono.Android's Android.Text.Style.ClickableSpan: a part of a text that reacts to a
// tap.
namespace Android.Text.Style
{
    public abstract class ClickableSpan : Java.Lang.Object
    {
        public abstract void OnClick(Android.Views.View widget);
    }
}
