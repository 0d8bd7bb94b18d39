// Stands in for MvvmCross's request to show a view model: the presenter gets the built instance.
using System;

namespace MvvmCross.ViewModels
{
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(IMvxViewModel viewModelInstance, IMvxBundle presentationValues = null)
        {
            ViewModelInstance = viewModelInstance;
            ViewModelType = viewModelInstance.GetType();
            PresentationValues = presentationValues;
        }

        public Type ViewModelType { get; }

        public IMvxViewModel ViewModelInstance { get; }

        public IMvxBundle PresentationValues { get; }
    }
}
