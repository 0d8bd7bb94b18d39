using System;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace DranoRio.Droid.Utils.Adapters.RecyclerView
{
    /// <summary>
    /// Recycler adapter of a list whose items can be selected.
    /// </summary>
    public class SelectedItemRecyclerAdapter : MvxRecyclerAdapter
    {
        public SelectedItemRecyclerAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
        }

        /// <summary>
        /// The position of the selected item and the object it shows.
        /// </summary>
        public class SelectedItemEventArgs : EventArgs
        {
            public SelectedItemEventArgs(int position, object dataContext)
            {
                Position = position;
                DataContext = dataContext;
            }

            public int Position { get; }

            public object DataContext { get; }
        }
    }
}
