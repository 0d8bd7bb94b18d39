using System;

namespace FenbeFen.Plugin.Matomo.Utilities.Attributes
{
    /// <summary>Marks a view model whose page view is tracked under this name and url.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TrackingAttribute : Attribute
    {
        public string Name { get; }

        public string Url { get; }

        /// <summary>A page tracked by its url alone, with no name.</summary>
        public TrackingAttribute(string url) : this(null, url)
        {
        }

        public TrackingAttribute(string name, string url)
        {
            Name = name;
            Url = url;
        }
    }
}
