// Stands in for Plugin.MediaManager's failed item event data.
using System;
using MediaManager.Library;

namespace MediaManager.Media
{
    public class MediaItemFailedEventArgs : MediaItemEventArgs
    {
        public MediaItemFailedEventArgs(IMediaItem mediaItem, Exception exception, string message) : base(mediaItem)
        {
            Exception = exception;
            Message = message;
        }

        public Exception Exception { get; }

        public string Message { get; }
    }
}
