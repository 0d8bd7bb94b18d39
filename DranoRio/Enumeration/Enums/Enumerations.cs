/*
 * Enumerations for search filter settings, each tagged with its storage key, and for a direction
 * request's progress state.
 */
using DranoRio.Enumeration.Attributes;

namespace DranoRio.Enumeration.Enums
{
    public enum Filter
    {
        [Setting("SearchRadius")] DISTANCE,
        /// <summary>
        /// Unlike the other keys, this one contains a {0} composite-format placeholder.
        /// </summary>
        [Setting("SearchWalkCategorie.{0}")] CATEGORIE,
        [Setting("IsSearchRadiusEnabled")] IS_DISTANCE_ENABLED,
        [Setting("LanguageFilter")] FILTER_LANGUAGE,
    }

    public enum DirectionProgressState
    {
        LOADING,
        COMPLETED
    }
}
