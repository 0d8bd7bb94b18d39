namespace FenbeFen.Plugin.Matomo
{
    /// <summary>Analytics tracker: page views and events, sent to a Matomo server.</summary>
    public interface IMatomo
    {
        /// <summary>Sets the server (its base URL) and the site id that all hits go to.</summary>
        void Init(string url, int siteId);

        /// <summary>Sets a custom dimension that every later hit carries.</summary>
        void UpdateDimension(int id, string value);

        /// <summary>Removes a custom dimension from later hits.</summary>
        void ClearDimension(int id);

        /// <summary>Queues a page view.</summary>
        void TrackPage(string name, string url);

        /// <summary>Queues an event.</summary>
        void TrackEvent(string category, string action, string name = null, int? value = null);

        /// <summary>Sends the queued hits.</summary>
        void Dispatch();
    }
}
