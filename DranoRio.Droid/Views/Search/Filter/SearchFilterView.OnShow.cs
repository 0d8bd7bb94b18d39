using Android.Content;
using Android.Widget;
using Google.Android.Material.BottomSheet;

namespace DranoRio.Droid.Views.Search.Filter
{
    public partial class SearchFilterView
    {
        /// <summary>
        /// The sheet cannot be cancelled, so it opens fully expanded rather than half hidden; it is
        /// closed through the view model's CloseCommand.
        /// </summary>
        public void OnShow(IDialogInterface dialog)
        {
            using (var sheet = ((BottomSheetDialog)dialog).FindViewById<FrameLayout>(Resource.Id.design_bottom_sheet))
            {
                BottomSheetBehavior.From(sheet).State = BottomSheetBehavior.StateExpanded;
            }
        }
    }
}
