/*
 * Presents OfflineDataViewModel as a bottom sheet dialog. OnCreateView runs the base first, then
 * inflates view_offline through the binding inflater so the layout's bindings attach to the view
 * model.
 */
using Android.OS;
using Android.Views;
using DranoRio.ViewModels.Offline;
using MvvmCross.DroidX.Material;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
namespace DranoRio.Droid.Views.Offline
{
    [MvxDialogFragmentPresentation]
    public class OfflineDataView : MvxBottomSheetDialogFragment<OfflineDataViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.view_offline, container, false);
        }
    }
}
