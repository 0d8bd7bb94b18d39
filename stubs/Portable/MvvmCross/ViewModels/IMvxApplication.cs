// Stands in for MvvmCross's application contract, which the setup initializes.
namespace MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        void Initialize();
    }
}
