// Stands in for MvvmCross's fluent binding description: target property, source path and fallback.
// A source path through a null object gives the fallback; a value the target already has is not set
// again.
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxFluentBindingDescription<TTarget, TSource> : IMvxFluentBinding
    {
        private readonly TTarget _target;
        private PropertyInfo _targetProperty;
        private Expression _sourcePath;
        private object _fallback;

        public MvxFluentBindingDescription(TTarget target)
        {
            _target = target;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            _targetProperty = (PropertyInfo)Member(targetProperty.Body).Member;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourcePath)
        {
            _sourcePath = sourcePath.Body;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithFallback(object fallback)
        {
            _fallback = fallback;
            return this;
        }

        /// <summary>
        /// Unlike MvvmCross, which records one-way mode on the binding, this stub ignores the call;
        /// Update only copies source to target, so every binding here is one-way anyway.
        /// </summary>
        public MvxFluentBindingDescription<TTarget, TSource> OneWay()
        {
            return this;
        }

        void IMvxFluentBinding.Update(object source)
        {
            if (_target == null || _targetProperty == null || _sourcePath == null || source == null)
            {
                return;
            }
            var value = Read(_sourcePath, source) ?? _fallback;
            if (!Equals(_targetProperty.GetValue(_target), value))
            {
                _targetProperty.SetValue(_target, value);
            }
        }

        private static object Read(Expression path, object source)
        {
            if (path is ParameterExpression)
            {
                return source;
            }
            var member = Member(path);
            var owner = Read(member.Expression, source);
            return owner == null ? null : member.Member is PropertyInfo property ? property.GetValue(owner) : ((FieldInfo)member.Member).GetValue(owner);
        }

        private static MemberExpression Member(Expression body)
        {
            return (MemberExpression)(body is UnaryExpression convert ? convert.Operand : body);
        }
    }
}
