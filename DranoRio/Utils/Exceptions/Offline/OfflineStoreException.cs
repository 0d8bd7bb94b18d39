using System;

namespace DranoRio.Utils.Exceptions.Offline
{
    /// <summary>
    /// Storing a walk language for offline use failed; InnerException holds the cause.
    /// </summary>
    public class OfflineStoreException : Exception
    {
        public OfflineStoreException(int id, string lang, string message, Exception innerException) : base(message, innerException) { }
    }
}
