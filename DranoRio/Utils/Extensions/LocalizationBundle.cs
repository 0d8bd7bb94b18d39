namespace DranoRio.Utils.Extensions
{
    /// <summary>
    /// View models whose texts a view reads outside the view model's TextSource; the member name
    /// is the type key of the lookup.
    /// </summary>
    public enum LocalizationBundle
    {
        ImprintViewModel,
        WebPageViewModel
    }
}
