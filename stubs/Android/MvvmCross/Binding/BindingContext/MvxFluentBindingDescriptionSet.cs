// Stands in for MvvmCross's fluent binding set: Apply joins each described target property to its
// source path on the owner's data context, once now and again whenever the data context reports a
// change.
using System.Collections.Generic;
using System.ComponentModel;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxFluentBindingDescriptionSet<TOwner, TSource>
        where TOwner : class, IMvxBindingContextOwner
    {
        private readonly TOwner _owner;
        private readonly List<IMvxFluentBinding> _bindings = new List<IMvxFluentBinding>();

        public MvxFluentBindingDescriptionSet(TOwner owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target)
        {
            var description = new MvxFluentBindingDescription<TTarget, TSource>(target);
            _bindings.Add(description);
            return description;
        }

        public void Apply()
        {
            var source = _owner.BindingContext?.DataContext;
            foreach (var binding in _bindings)
            {
                binding.Update(source);
            }
            if (source is INotifyPropertyChanged notifying)
            {
                notifying.PropertyChanged += (sender, e) =>
                {
                    foreach (var binding in _bindings)
                    {
                        binding.Update(sender);
                    }
                };
            }
        }
    }
}
