// Stands in for Acr.UserDialogs' entry point, with the console dialogs as its default.
using System;

namespace Acr.UserDialogs
{
    public class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new ConsoleUserDialogs();

        /// <summary>
        /// The platform's hook for the window that dialogs open over; the console dialogs need none.
        /// </summary>
        public static void Init(Func<object> topActivityFactory)
        {
        }
    }
}
