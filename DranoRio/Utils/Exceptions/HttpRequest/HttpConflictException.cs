using System;

namespace DranoRio.Utils.Exceptions.HttpRequest
{
    /// <summary>
    /// The requested resource belongs to another branding; BrandingId names it when known.
    /// </summary>
    public class HttpConflictException : Exception
    {
        public HttpConflictException(int? brandingId = null, string message = null) : base(message)
        {
            BrandingId = brandingId;
        }
        public int? BrandingId { get; }
    }
}
