/*
 * Shows the imprint page as a portrait activity with a toolbar and a localized, lowercased title;
 * it has no typed view model and no item handler of its own.
 */
using System;
using Android.App;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using DranoRio.Utils.Extensions;
using Android.OS;
using Android.Views;

namespace DranoRio.Droid.Views.Main
{
        [MvxActivityPresentation]
        [Activity(ParentActivity = typeof(StartView), ScreenOrientation = (Android.Content.PM.ScreenOrientation.Portrait))]
        public class ImprintView : MvxActivity
        {
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);

                // ToLower follows the current culture, and this title is not shown in the action
                // bar because its title display is turned off below.
                Title = "PageTitle".Localize(bundle:LocalizationBundle.ImprintViewModel).ToLower();

                SetContentView(Resource.Layout.view_imprint);

                using (var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar_main))
                {
                    SetSupportActionBar(toolbar);
                }

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowTitleEnabled(false);
            }
        }
}
