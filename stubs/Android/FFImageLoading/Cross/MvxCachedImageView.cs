// Stands in for FFImageLoading's MvvmCross image view, which its image service loads into.
namespace FFImageLoading.Cross
{
    public class MvxCachedImageView : global::Android.Widget.ImageView
    {
    }
}
