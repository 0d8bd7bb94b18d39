// Stands in for FFImageLoading's kinds of image source.
namespace FFImageLoading.Work
{
    public enum ImageSource
    {
        Filepath,
        Url,
        CompiledResource
    }
}
