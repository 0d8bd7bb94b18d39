// Stands in for App Center's analytics service, named when App Center starts.
namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}
