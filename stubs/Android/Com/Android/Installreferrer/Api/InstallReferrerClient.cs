// Stands in for the Play Install Referrer library's InstallReferrerClient. There is no store on
// this machine: the connection succeeds, and the store knows no referrer for the install.
using global::Android.Content;

namespace Com.Android.Installreferrer.Api
{
    public class InstallReferrerClient : Java.Lang.Object
    {
        private const int ResponseOk = 0;

        private InstallReferrerClient()
        {
        }

        public ReferrerDetails InstallReferrer { get; } = new ReferrerDetails(string.Empty);

        public static Builder NewBuilder(Context context)
        {
            return new Builder();
        }

        public void StartConnection(IInstallReferrerStateListener listener)
        {
            listener.OnInstallReferrerSetupFinished(ResponseOk);
        }

        public void EndConnection()
        {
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
