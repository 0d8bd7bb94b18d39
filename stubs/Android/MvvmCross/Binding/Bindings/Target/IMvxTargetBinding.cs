// Stands in for MvvmCross's target binding: it applies a bound value to a widget and, two-way,
// reports the widget's own changes.
using System;

namespace MvvmCross.Binding.Bindings.Target
{
    public interface IMvxTargetBinding : IDisposable
    {
        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        Type TargetType { get; }

        MvxBindingMode DefaultMode { get; }

        void SetValue(object value);

        void SubscribeToEvents();
    }
}
