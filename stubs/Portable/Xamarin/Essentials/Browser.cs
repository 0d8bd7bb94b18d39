// Stands in for Xamarin.Essentials' Browser: prints the page it would open.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        public static Task<bool> OpenAsync(string uri)
        {
            Console.WriteLine($"[browser] open {uri}");
            return Task.FromResult(true);
        }
    }
}
