using DranoRio.Models.Entities.Stations;

namespace DranoRio.Framework.Navigation.Parameters
{
    /// <summary>
    /// Kept as JSON in the station views' bundles, so the constructor's parameter names match the
    /// properties.
    /// </summary>
    public class StationDetailViewParameters
    {
        public StationDetailViewParameters(Station station, bool isNavigationEnabled)
        {
            Station = station;
            IsNavigationEnabled = isNavigationEnabled;
        }
        public Station Station { get; }
        public bool IsNavigationEnabled { get; }
    }
}
