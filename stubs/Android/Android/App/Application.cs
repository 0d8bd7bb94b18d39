// Stands in for Mono.Android's Android.App.Application: the one application context.
namespace Android.App
{
    public class Application : Android.Content.Context
    {
        public static Android.Content.Context Context { get; } = new Application();
    }
}
