// Stands in for MvvmCross's binding context: the object a view's bindings read from.
namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
    }
}
