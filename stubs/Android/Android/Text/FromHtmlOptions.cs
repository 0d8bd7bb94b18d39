// Stands in for Mono.Android's Android.Text.FromHtmlOptions.
namespace Android.Text
{
    public enum FromHtmlOptions
    {
        ModeLegacy = 0
    }
}
