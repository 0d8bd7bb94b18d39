// Stands in for Material's BottomSheetBehavior: the state of a bottom sheet view, one per view.
using System.Runtime.CompilerServices;
using Android.Views;

namespace Google.Android.Material.BottomSheet
{
    public class BottomSheetBehavior : Java.Lang.Object
    {
        public const int StateExpanded = 3;
        public const int StateCollapsed = 4;

        private static readonly ConditionalWeakTable<View, BottomSheetBehavior> Behaviors = new ConditionalWeakTable<View, BottomSheetBehavior>();

        public int State { get; set; } = StateCollapsed;

        public static BottomSheetBehavior From(View view)
        {
            return Behaviors.GetValue(view, _ => new BottomSheetBehavior());
        }
    }
}
