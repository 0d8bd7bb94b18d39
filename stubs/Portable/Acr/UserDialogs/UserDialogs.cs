// Stands in for Acr.UserDialogs' entry point, with the console dialogs as its default.
namespace Acr.UserDialogs
{
    public class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new ConsoleUserDialogs();
    }
}
