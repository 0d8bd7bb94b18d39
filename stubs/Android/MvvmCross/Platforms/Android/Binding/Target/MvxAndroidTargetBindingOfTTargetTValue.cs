// Stands in for MvvmCross's typed Android target binding: a widget type and a value type.
using System;

namespace MvvmCross.Platforms.Android.Binding.Target
{
    public abstract class MvxAndroidTargetBinding<TTarget, TValue> : MvxAndroidTargetBinding where TTarget : class
    {
        protected MvxAndroidTargetBinding(TTarget target) : base(target)
        {
        }

        protected new TTarget Target => (TTarget)base.Target;

        public override Type TargetType => typeof(TValue);

        protected sealed override void SetValueImpl(object target, object value)
        {
            SetValueImpl((TTarget)target, (TValue)value);
        }

        protected abstract void SetValueImpl(TTarget target, TValue value);
    }
}
