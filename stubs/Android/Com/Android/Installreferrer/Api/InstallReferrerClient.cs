// Stands in for the Play Install Referrer library's InstallReferrerClient. There is no store on
// this machine: the connection succeeds, and the install's referrer is the device setting
// ReferrerKey, empty (no referrer known) unless set.
using Acr.Settings;
using global::Android.Content;

namespace Com.Android.Installreferrer.Api
{
    public class InstallReferrerClient : Java.Lang.Object
    {
        public const string ReferrerKey = "device.install.referrer";

        private InstallReferrerClient()
        {
        }

        public ReferrerDetails InstallReferrer => new ReferrerDetails(CrossSettings.Current.Get(ReferrerKey, string.Empty));

        public static Builder NewBuilder(Context context)
        {
            return new Builder();
        }

        public void StartConnection(IInstallReferrerStateListener listener)
        {
            listener.OnInstallReferrerSetupFinished(InstallReferrerResponse.Ok);
        }

        public void EndConnection()
        {
        }

        public static class InstallReferrerResponse
        {
            public const int Ok = 0;
        }

        public class Builder : Java.Lang.Object
        {
            public InstallReferrerClient Build()
            {
                return new InstallReferrerClient();
            }
        }
    }
}
