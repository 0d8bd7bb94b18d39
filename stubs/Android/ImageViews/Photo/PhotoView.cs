// Stands in for PhotoView's zoomable image view. Nothing is drawn here.
namespace ImageViews.Photo
{
    public class PhotoView : global::Android.Widget.ImageView
    {
    }
}
