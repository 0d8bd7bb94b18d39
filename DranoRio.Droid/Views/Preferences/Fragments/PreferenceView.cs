using Android.Content;
using Android.OS;
using Android.Runtime;
using DranoRio.ViewModels.Preferences;
using DranoRio.ViewModels.Preferences.Fragments;
using MvvmCross.DroidX.Preference;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace DranoRio.Droid.Views.Preferences.Fragments
{
    /// <summary>
    /// The preferences of Resource.Xml.settings, inside MainPreferenceView. The preference stores
    /// its new value itself; the fragment hands the key of each change to the view model, which
    /// reschedules the jobs that depend on it.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainPreferenceViewModel), Resource.Id.preference_content)]
    [Register("DranoRio.Droid.Views.Preferences.Fragments.PreferenceView")]
    public class PreferenceView : MvxPreferenceFragmentCompat<PreferenceViewModel>, ISharedPreferencesOnSharedPreferenceChangeListener
    {
        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            SetPreferencesFromResource(Resource.Xml.settings, rootKey);
        }

        public override void OnResume()
        {
            base.OnResume();
            PreferenceManager.SharedPreferences.RegisterOnSharedPreferenceChangeListener(this);
        }

        public override void OnPause()
        {
            PreferenceManager.SharedPreferences.UnregisterOnSharedPreferenceChangeListener(this);
            base.OnPause();
        }

        public void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key)
        {
            ViewModel.PreferenceChanged(key);
        }
    }
}
