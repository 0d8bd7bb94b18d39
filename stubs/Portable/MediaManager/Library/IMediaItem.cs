// Stands in for Plugin.MediaManager's media item contract.
namespace MediaManager.Library
{
    public interface IMediaItem
    {
        string MediaUri { get; set; }

        string Album { get; set; }

        string Title { get; set; }

        MediaType MediaType { get; set; }

        MediaLocation MediaLocation { get; set; }
    }
}
