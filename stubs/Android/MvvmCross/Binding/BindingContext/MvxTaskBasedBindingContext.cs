// Stands in for MvvmCross's task-based binding context: a binding context that can be disposed.
using System;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxTaskBasedBindingContext : IMvxBindingContext, IDisposable
    {
        public object DataContext { get; set; }

        public void Dispose()
        {
        }
    }
}
