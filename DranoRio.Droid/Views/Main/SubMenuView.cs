/*
 * Bottom-sheet dialog for SubMenuViewModel. The view is inflated from the submenu layout through
 * the binding inflater, so its bindings attach to the view model; the base OnCreateView result is
 * discarded.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.Material;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using DranoRio.ViewModels.Main;

namespace DranoRio.Droid.Views.Main
{
    [MvxDialogFragmentPresentation]
    public class SubMenuView : MvxBottomSheetDialogFragment<SubMenuViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_submenu, container, false);
        }
    }
}
