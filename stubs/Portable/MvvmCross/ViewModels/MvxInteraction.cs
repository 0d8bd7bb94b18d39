// Stands in for MvvmCross's interaction: Raise hands the request to the view's handler.
using System;
using MvvmCross.Base;

namespace MvvmCross.ViewModels
{
    public class MvxInteraction<T> : IMvxInteraction<T>
    {
        public event EventHandler<MvxValueEventArgs<T>> Requested;

        public void Raise(T request) => Requested?.Invoke(this, new MvxValueEventArgs<T>(request));
    }
}
