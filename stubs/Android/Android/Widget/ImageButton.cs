// Stands in for Mono.Android's Android.Widget.ImageButton.
namespace Android.Widget
{
    public class ImageButton : ImageView
    {
    }
}
