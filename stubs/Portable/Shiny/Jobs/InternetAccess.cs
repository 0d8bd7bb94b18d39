// Stands in for Shiny's network requirement of a job.
namespace Shiny.Jobs
{
    public enum InternetAccess
    {
        None,
        Any,
        Unmetered
    }
}
