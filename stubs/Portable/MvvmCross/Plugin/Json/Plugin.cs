// Stands in for MvvmCross's JSON plugin. The app only names it (to keep it through the Android
// linker) and calls no JSON service of it, so loading registers nothing.
namespace MvvmCross.Plugin.Json
{
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
        }
    }
}
