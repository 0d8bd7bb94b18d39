using System;

namespace DranoRio.Utils.Exceptions.Network
{
    /// <summary>
    /// The device has no connection, so the request was not sent.
    /// </summary>
    public class NetworkException : Exception
    {
        public NetworkException() : base("No network connection") { }
    }
}
