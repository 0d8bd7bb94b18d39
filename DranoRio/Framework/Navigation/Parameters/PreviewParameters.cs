using System.Collections.Generic;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.Walks;

namespace DranoRio.Framework.Navigation.Parameters
{
    /// <summary>
    /// Data a preview shows. Branding is the conflicting brand when HasBrandingConflict is set,
    /// or the brand itself for a branding preview.
    /// </summary>
    public class PreviewParameters
    {
        public PreviewParameters(Walk entity = null, Station station = null, List<Walk> walks = null, Branding branding = null)
        {
            Walk = entity;
            Station = station;
            Walks = walks;
            Branding = branding;
        }
        public Walk Walk { get; set; }
        public Station Station { get; set; }
        public List<Walk> Walks { get; set; }
        public Branding Branding { get; set; }
        public bool HasBrandingConflict { get; set; }
    }
}
