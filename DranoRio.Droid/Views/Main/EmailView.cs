/*
 * Shows the email screen as a portrait activity: it inflates the basic layout, puts the view
 * model's Settings.Title into both the toolbar's text view and the activity title, and makes the
 * toolbar's Up button run the view model's CloseCommand.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace DranoRio.Droid.Views.Main
{
        [Activity(ScreenOrientation = (ScreenOrientation.Portrait))]
        [MvxActivityPresentation]
        public class EmailView : BaseView<ViewModels.Main.EmailViewModel>
        {
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);

                SetContentView(Resource.Layout.activity_basic);

                // The using blocks dispose only the managed wrappers; the native views stay in the
                // layout.
                using (var titleView = FindViewById<TextView>(Resource.Id.textview_title)) 
                using (var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar_main))
                {
                    SetSupportActionBar(toolbar);
                    // Needs ViewModel to be set by the time base.OnCreate returns.
                    titleView.Text       = base.ViewModel.Settings.Title;
                }

                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                // The built-in action bar title is hidden because the layout's own text view shows
                // it.
                SupportActionBar.SetDisplayShowTitleEnabled(false);
            }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            Title = base.ViewModel.Settings.Title;
        }
        
        public override bool OnOptionsItemSelected(IMenuItem item)
            {
                // Home is the Up arrow enabled in OnCreate; returning true marks the click as
                // handled.
                if (item.ItemId == global::Android.Resource.Id.Home)
                {
                    ViewModel.CloseCommand.Execute(null);
                    return true;
                }

                return base.OnOptionsItemSelected(item);
            }
        }
    }
