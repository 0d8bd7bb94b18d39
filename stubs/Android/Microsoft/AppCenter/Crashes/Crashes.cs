// Stands in for App Center's crash reporting service, named when App Center starts.
namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
    }
}
