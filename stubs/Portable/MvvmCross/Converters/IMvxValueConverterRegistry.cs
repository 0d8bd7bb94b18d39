// Stands in for MvvmCross's named value converters, which bindings look up by name.
namespace MvvmCross.Converters
{
    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);

        IMvxValueConverter Find(string name);
    }
}
