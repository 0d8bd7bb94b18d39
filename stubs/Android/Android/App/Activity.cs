// Stands in for Mono.Android's Android.App.Activity: a window with a content view, and no UI
// thread of its own, so work for the UI thread runs at once.
using System;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Activity : Android.Content.Context
    {
        private readonly ViewGroup _content = new FrameLayout { Id = Android.Resource.Id.Content };

        public virtual bool HasWindowFocus { get; set; } = true;

        public virtual Window Window { get; } = new Window();

        public View FindViewById(int id)
        {
            return _content.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return _content.FindViewById<T>(id);
        }

        public MenuInflater MenuInflater { get; } = new MenuInflater();

        /// <summary>
        /// The intent that started the activity; a plain start carries no data.
        /// </summary>
        public Android.Content.Intent Intent { get; set; } = new Android.Content.Intent();

        public void RunOnUiThread(Action action)
        {
            action();
        }

        public bool IsFinishing { get; private set; }

        public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Layouts are not inflated here: the content stays empty.
        /// </summary>
        public virtual void SetContentView(int layoutResID)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnNewIntent(Android.Content.Intent intent)
        {
        }

        protected virtual void OnResume()
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnPrepareOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void OnBackPressed()
        {
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnPause()
        {
        }

        /// <summary>
        /// No other activity runs here, so no result comes back.
        /// </summary>
        public void StartActivityForResult(Android.Content.Intent intent, int requestCode)
        {
            StartActivity(intent);
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
        }

        public virtual void OnDetachedFromWindow()
        {
        }

        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        public virtual void Finish()
        {
            IsFinishing = true;
        }
    }
}
