// Stands in for the Play Install Referrer library's InstallReferrerStateListener.
namespace Com.Android.Installreferrer.Api
{
    public interface IInstallReferrerStateListener
    {
        void OnInstallReferrerSetupFinished(int responseCode);

        void OnInstallReferrerServiceDisconnected();
    }
}
