// Stands in for MvvmCross's Android adapter with a change event. It keeps its items and template;
// item views are not made here, as layouts are not inflated.
using System;
using System.Collections;
using System.Collections.Specialized;
using global::Android.Content;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public class MvxAdapterWithChangedEvent : Java.Lang.Object, IMvxAdapterWithChangedEvent
    {
        public MvxAdapterWithChangedEvent(Context context)
        {
        }

        public event EventHandler<NotifyCollectionChangedEventArgs> DataSetChanged;

        public IEnumerable ItemsSource { get; set; }

        public int ItemTemplateId { get; set; }
    }
}
