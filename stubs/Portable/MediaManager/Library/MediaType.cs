// Stands in for Plugin.MediaManager's kinds of media.
namespace MediaManager.Library
{
    public enum MediaType
    {
        Default,
        Audio,
        Video
    }
}
