// Stands in for MvvmCross's Android tab presentation: the fragment is a page, titled Title, of the
// view pager ViewPagerResourceId (with its tab strip TabLayoutResourceId) in its host.
namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    public class MvxTabLayoutPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public int TabLayoutResourceId { get; set; }

        public int ViewPagerResourceId { get; set; }

        public string Title { get; set; }
    }
}
