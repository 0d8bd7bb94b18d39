// Stands in for MvvmCross's Android adapter that tells its view when its items change.
using System;
using System.Collections;
using System.Collections.Specialized;

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public interface IMvxAdapterWithChangedEvent
    {
        event EventHandler<NotifyCollectionChangedEventArgs> DataSetChanged;

        IEnumerable ItemsSource { get; set; }

        int ItemTemplateId { get; set; }
    }
}
