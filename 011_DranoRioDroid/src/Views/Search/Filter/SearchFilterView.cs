using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using DranoRio.Droid.Views.Preferences;
using DranoRio.Droid.Views.Search.List;
using DranoRio.ViewModels.Search.Filter;
using MvvmCross.DroidX.Material;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
namespace DranoRio.Droid.Views.Search.Filter
{
    [MvxDialogFragmentPresentation(Cancelable = false)]
    public partial class SearchFilterView : MvxBottomSheetDialogFragment<SearchFilterViewModel>, IDialogInterfaceOnShowListener
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base view is dropped; the returned view is inflated by MvvmCross so its bindings
            // attach to this view model.
            base.OnCreateView(inflater, container, savedInstanceState);
            return (View) this.BindingInflate(Resource.Layout.view_searchfilter, container, false);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // This fragment is the show listener, so its IDialogInterfaceOnShowListener handler
            // runs once the sheet is on screen.
            Dialog dialog = base.OnCreateDialog(savedInstanceState);
            dialog.SetOnShowListener(this);
            return dialog;
        }
    }
}
