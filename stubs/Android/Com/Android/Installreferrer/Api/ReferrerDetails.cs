// Stands in for the Play Install Referrer library's ReferrerDetails.
namespace Com.Android.Installreferrer.Api
{
    public class ReferrerDetails : Java.Lang.Object
    {
        public ReferrerDetails(string installReferrer)
        {
            InstallReferrer = installReferrer;
        }

        public string InstallReferrer { get; }
    }
}
