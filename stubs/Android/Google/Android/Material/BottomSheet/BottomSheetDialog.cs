// Stands in for Material's BottomSheetDialog: a dialog whose content sits in a sheet sliding up from
// the bottom. Nothing is drawn here, so it holds no sheet view.
using Android.App;

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetDialog : Dialog
    {
    }
}
