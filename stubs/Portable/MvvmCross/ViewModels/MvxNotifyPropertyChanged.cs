// Stands in for MvvmCross's property-change base: raises synchronously on the calling thread.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Task RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            var name = body is MemberExpression member ? member.Member.Name : throw new ArgumentException("Expected a member expression", nameof(property));
            return RaisePropertyChanged(name);
        }

        public virtual Task RaiseAllPropertiesChanged() => RaisePropertyChanged(string.Empty);

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Private here, while MvvmCross makes this string overload public; other code can raise by
        /// name only through SetProperty or the expression form.
        /// </summary>
        private Task RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return Task.CompletedTask;
        }
    }
}
