// Stands in for Xamarin.Essentials' Email: prints the draft the mail app would open.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            Console.WriteLine($"[email] to {string.Join(", ", message.To)}: {message.Subject}\n{message.Body}");
            return Task.CompletedTask;
        }
    }
}
