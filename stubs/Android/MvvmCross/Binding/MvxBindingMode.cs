// Stands in for MvvmCross's binding modes: which way a bound value flows.
namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        OneWay,
        TwoWay
    }
}
