namespace DranoRio.Framework.Navigation
{
    /// <summary>
    /// The tabs of the list search, in tab order; the values are the tab indexes.
    /// </summary>
    public enum SearchViewFragment
    {
        EXPLORE,
        FAVORITE,
        HISTORY
    }
}
