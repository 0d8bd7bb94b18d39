// Stands in for AndroidX.Fragment's Fragment: the lifecycle callbacks a fragment overrides. Nothing
// calls them here, as no screen runs.
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        public Fragment()
        {
        }

        public Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Android.Views.View View { get; set; }

        public int Id { get; set; }

        public FragmentActivity Activity { get; set; }

        public FragmentManager ChildFragmentManager { get; } = new FragmentManager();

        public Android.Content.Res.Resources Resources => Android.App.Application.Context.Resources;

        public bool HasOptionsMenu { get; set; }

        public bool IsHidden { get; set; }

        /// <summary>
        /// On a device the fragment manager sets this between OnResume and OnPause; nothing sets it
        /// here.
        /// </summary>
        public bool IsResumed { get; set; }

        /// <summary>
        /// On a device a view pager sets this on the page that comes into view; nothing sets it here.
        /// </summary>
        public virtual bool UserVisibleHint { get; set; } = true;

        public virtual void OnHiddenChanged(bool hidden)
        {
        }

        public virtual void OnAttach(Android.App.Activity activity)
        {
        }

        public virtual void OnAttach(Android.Content.Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityCreated(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        public virtual void OnLowMemory()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
        }

        public virtual void OnPrepareOptionsMenu(IMenu menu)
        {
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }
    }
}
