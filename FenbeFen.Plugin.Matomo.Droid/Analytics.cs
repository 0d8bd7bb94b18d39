/*
 * Supplies the base tracker's user agent from the Java "http.agent" system property, read on first
 * access and cached; a null result is read again next time.
 */
namespace FenbeFen.Plugin.Matomo.Droid
{
    using Java.Lang;

    public class Analytics : BaseTracker
    {
        private string _userAgent;

        protected override string UserAgent
        {
            get
            {
                if (_userAgent == null)
                {
                    _userAgent = JavaSystem.GetProperty("http.agent");
                }

                return _userAgent;
            }
        }
    }
}
