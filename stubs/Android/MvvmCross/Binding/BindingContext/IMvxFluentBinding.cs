// Part of the fluent binding stand-in: one described binding, set from its source.
namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxFluentBinding
    {
        void Update(object source);
    }
}
