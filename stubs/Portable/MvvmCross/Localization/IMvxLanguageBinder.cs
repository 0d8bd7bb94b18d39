// Stands in for MvvmCross's language binder: texts of one namespace and type, by key.
namespace MvvmCross.Localization
{
    public interface IMvxLanguageBinder
    {
        string GetText(string entryKey);

        string GetText(string entryKey, params object[] args);
    }
}
