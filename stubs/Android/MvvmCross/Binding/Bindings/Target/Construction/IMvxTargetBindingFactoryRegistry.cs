// Stands in for MvvmCross's registry of custom target bindings, by widget type and binding name.
using System;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterCustomBindingFactory<TView>(string customName, Func<TView, IMvxTargetBinding> creator) where TView : class;

        bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding);
    }
}
