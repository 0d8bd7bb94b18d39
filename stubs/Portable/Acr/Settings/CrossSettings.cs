// Stands in for Acr.Settings' entry point, with the JSON file store as its default.
namespace Acr.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; set; } = new JsonFileSettings();
    }
}
