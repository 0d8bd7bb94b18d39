// Stands in for Plugin.MediaManager's media item event data.
using System;
using MediaManager.Library;

namespace MediaManager.Media
{
    public class MediaItemEventArgs : EventArgs
    {
        public MediaItemEventArgs(IMediaItem mediaItem)
        {
            MediaItem = mediaItem;
        }

        public IMediaItem MediaItem { get; }
    }
}
