// Stands in for MvvmCross's presentation attribute base: how a view is shown. The presenter fills
// in the view and view model it applies to.
using System;

namespace MvvmCross.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public abstract class MvxBasePresentationAttribute : Attribute
    {
        public Type ViewType { get; set; }

        public Type ViewModelType { get; set; }
    }
}
