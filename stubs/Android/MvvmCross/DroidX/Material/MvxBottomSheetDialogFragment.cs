// Stands in for MvvmCross's Material bottom sheet: a dialog fragment that slides up from the
// bottom, with its view model in its binding context.
using System;
using global::Android.App;
using global::Android.OS;
using global::Android.Runtime;
using Google.Android.Material.BottomSheet;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace MvvmCross.DroidX.Material
{
    public class MvxBottomSheetDialogFragment : MvxDialogFragment
    {
        public MvxBottomSheetDialogFragment()
        {
        }

        public MvxBottomSheetDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new BottomSheetDialog();
        }
    }
}
