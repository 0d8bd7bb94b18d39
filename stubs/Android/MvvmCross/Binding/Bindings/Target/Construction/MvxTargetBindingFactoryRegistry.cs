// Stands in for MvvmCross's registry of custom target bindings. A binding name is looked up for
// the widget's own type first and then for each of its base types, so a name registered on a
// subclass (AppCompatSeekBar) applies to it and not to its base (SeekBar), and one name can mean
// different bindings on different widgets.
using System;
using System.Collections.Generic;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly Dictionary<(Type, string), Func<object, IMvxTargetBinding>> _factories = new Dictionary<(Type, string), Func<object, IMvxTargetBinding>>();

        /// <summary>
        /// A later registration of the same widget type and name replaces the earlier one.
        /// </summary>
        public void RegisterCustomBindingFactory<TView>(string customName, Func<TView, IMvxTargetBinding> creator) where TView : class
        {
            _factories[(typeof(TView), customName)] = target => creator((TView)target);
        }

        public bool TryCreateBinding(object target, string targetName, out IMvxTargetBinding binding)
        {
            for (var type = target?.GetType(); type != null; type = type.BaseType)
            {
                if (_factories.TryGetValue((type, targetName), out var factory))
                {
                    binding = factory(target);
                    return true;
                }
            }
            binding = null;
            return false;
        }
    }
}
