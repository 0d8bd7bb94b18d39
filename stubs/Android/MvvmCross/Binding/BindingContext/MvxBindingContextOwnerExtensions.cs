// Stands in for MvvmCross's fluent binding entry point on a view.
namespace MvvmCross.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner)
            where TOwner : class, IMvxBindingContextOwner
        {
            return new MvxFluentBindingDescriptionSet<TOwner, TSource>(owner);
        }

        /// <summary>
        /// The fluent set's bindings live as long as their source; nothing is held here to clear.
        /// </summary>
        public static void ClearAllBindings(this IMvxBindingContextOwner owner)
        {
        }
    }
}
