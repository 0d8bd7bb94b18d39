namespace DranoRio.Utils.Network
{
    /// <summary>
    /// NoConnection is 0, which as a notification duration keeps the warning shown.
    /// </summary>
    public enum WebErrors
    {
        NoConnection
    }
}
