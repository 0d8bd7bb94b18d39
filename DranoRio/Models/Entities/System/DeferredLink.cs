/*
 * Holds a metadata string and its expiry time, both fixed at construction.
 */
using System;

namespace DranoRio.Models.Entities.System
{
    public class DeferredLink
    {
        public DeferredLink(string meta, DateTime expiresAt)
        {
            Meta = meta;
            ExpiresAt = expiresAt;
        }
        public string Meta { get; private set; }
        public DateTime ExpiresAt { get; private set; }
    }
}
