/*
 * Single-choice dialog for picking a language. The view model's locale list is shown as localized
 * names, a tap stores its index in CurrentSelected, and the buttons run CloseCommand or Apply.
 */
using Android.App;
using Android.OS;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using System.Linq;

namespace DranoRio.Droid.Views.WalkView
{
    [MvxDialogFragmentPresentation]
    public class LanguageSelectorView : MvxDialogFragment<LanguageSelectorViewModel>
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Built from ViewModel.Translations in order, so each list index equals the locale's index
        /// there.
        /// </summary>
        protected string[] Translations => ViewModel.Translations.Select(locale => StringExtension.Localize(locale, "", "Language")).ToArray();

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The using declaration disposes the builder's managed wrapper when the method
            // returns, after Create has built the dialog.
            using var builder = new AlertDialog.Builder(Activity);
            builder.SetTitle("SelectSingle".Localize("", "Language"));
            builder.SetSingleChoiceItems(Translations, ViewModel.CurrentSelected, (sender, e) =>
            {
                ViewModel.CurrentSelected = e.Which;
            });

            builder.SetNegativeButton("Cancel".Localize(), (sender, e) =>
            {
               ViewModel.CloseCommand.Execute();
            });

            builder.SetPositiveButton("Apply".Localize(), (sender, e) =>
            {
                ViewModel.Apply.Execute();
            });

            return builder.Create();
        }
    }
}
