// Stands in for Material's BottomSheetDialog: a dialog whose content sits in a sheet
// (design_bottom_sheet) sliding up from the bottom.
using Android.App;

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetDialog : Dialog
    {
    }
}
