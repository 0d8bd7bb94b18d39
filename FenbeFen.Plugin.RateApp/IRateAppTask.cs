namespace FenbeFen.Plugin.RateApp
{
    /// <summary>Opens the store page where the user can rate the app.</summary>
    public interface IRateAppTask
    {
        void Show();
    }
}
