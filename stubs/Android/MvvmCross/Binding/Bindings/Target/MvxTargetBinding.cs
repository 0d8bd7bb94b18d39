// Stands in for MvvmCross's target binding base. The widget is held weakly, so a binding does
// not keep a closed screen alive; once the widget is gone, values are dropped.
using System;

namespace MvvmCross.Binding.Bindings.Target
{
    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        private readonly WeakReference<object> _target;

        protected MvxTargetBinding(object target)
        {
            _target = new WeakReference<object>(target);
        }

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        protected object Target => _target.TryGetTarget(out var target) ? target : null;

        public abstract Type TargetType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public void SetValue(object value)
        {
            var target = Target;
            if (target != null)
            {
                SetValueImpl(target, value);
            }
        }

        public virtual void SubscribeToEvents()
        {
        }

        protected abstract void SetValueImpl(object target, object value);

        protected void FireValueChanged(object newValue)
        {
            ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
        }
    }
}
