// Stands in for Plugin.MediaManager's media item.
namespace MediaManager.Library
{
    public class MediaItem : IMediaItem
    {
        public MediaItem()
        {
        }

        public MediaItem(string uri)
        {
            MediaUri = uri;
        }

        public string MediaUri { get; set; }

        public string Album { get; set; }

        public string Title { get; set; }

        public MediaType MediaType { get; set; }

        public MediaLocation MediaLocation { get; set; }
    }
}
