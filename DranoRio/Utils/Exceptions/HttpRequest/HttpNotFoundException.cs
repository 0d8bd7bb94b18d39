/*
 * An Exception that carries only a caller-given message, nothing else.
 */
using System;

namespace DranoRio.Utils.Exceptions.HttpRequest
{
    public class HttpNotFoundException : Exception
    {
        public HttpNotFoundException(string message) : base(message) { }
    }
}
