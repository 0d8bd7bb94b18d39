// Stands in for MvvmCross's plugin contract: Load registers the plugin's services.
namespace MvvmCross.Plugin
{
    public interface IMvxPlugin
    {
        void Load();
    }
}
