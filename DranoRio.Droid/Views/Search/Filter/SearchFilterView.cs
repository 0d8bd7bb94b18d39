/*
 * Bottom sheet for the search filter view model that cannot be dismissed by cancelling.
 * OnCreateView binds the layout, and OnViewCreated then finds the languages text and hooks its
 * click. That click opens a multi-choice dialog built from ViewModel.LanguageFilter. The dialog
 * made by the base class gets this fragment as its show listener.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using DranoRio.Droid.Views.Preferences;
using DranoRio.Droid.Views.Search.List;
using DranoRio.Models.Interfaces;
using DranoRio.ViewModels.Search.Filter;
using MvvmCross.DroidX.Material;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
namespace DranoRio.Droid.Views.Search.Filter
{
    [MvxDialogFragmentPresentation(Cancelable = false)]
    public partial class SearchFilterView : MvxBottomSheetDialogFragment<SearchFilterViewModel>, IDialogInterfaceOnShowListener
    {
        private TextView _languages;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.view_searchfilter, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _languages = view.FindViewById<TextView>(Resource.Id.filter_languages);
            // Runs on each view creation, so _languages always points at the newest view's text.
            _languages.Click += OnLanguagesClick;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Dialog dialog = base.OnCreateDialog(savedInstanceState);
            dialog.SetOnShowListener(this);
            return dialog;
        }

        /// <summary>
        /// Each language checked or unchecked in the list goes to the filter at once, and the text
        /// follows the filter's preview, which the binding does not see change.
        /// </summary>
        private void OnLanguagesClick(object sender, EventArgs e)
        {
            ISelectableFilter filter = ViewModel.LanguageFilter;
            // The builder wrapper is disposed when the method returns, after Create and Show have
            // already run.
            using var builder = new AlertDialog.Builder(Activity);
            // Index i starts checked when filter.Filter contains i. For example, Source with three
            // names and Filter {0, 2} gives {true, false, true}.
            builder.SetMultiChoiceItems(filter.Source, Enumerable.Range(0, filter.Source.Length).Select(filter.Filter.Contains).ToArray(), (o, args) =>
            {
                if (args.IsChecked)
                {
                    filter.AddFilter(args.Which);
                }
                else
                {
                    filter.RemoveFilter(args.Which);
                }
                _languages.Text = filter.Preview;
            });
            builder.Create().Show();
        }
    }
}
