// Stands in for Plugin.MediaManager's places media comes from.
namespace MediaManager.Library
{
    public enum MediaLocation
    {
        Default,
        Remote,
        FileSystem
    }
}
