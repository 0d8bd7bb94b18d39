namespace DranoRio.Models.Interfaces
{
    /// <summary>
    /// Marks an entity that can be stored for offline use; only Walk and Branding have their
    /// assets prepared for storage.
    /// </summary>
    public interface IOfflineItem
    {
    }
}
