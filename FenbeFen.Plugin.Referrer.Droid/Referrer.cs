/*
 * Reads the Play Store install referrer for this app. Get opens an InstallReferrerClient with this
 * object as its listener, then awaits a TaskCompletionSource that OnInstallReferrerSetupFinished
 * completes. The tcs and referrerClient fields hold one call's state; Get's finally block closes
 * and clears them. ExtractReferrer turns the raw referrer string into the returned value.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Com.Android.Installreferrer.Api;
using MvvmCross;
using MvvmCross.Logging;

namespace FenbeFen.Plugin.Referrer.Droid
{
    public class Referrer : Java.Lang.Object, IReferrer, IInstallReferrerStateListener
    {
        private TaskCompletionSource<string> tcs;
        private InstallReferrerClient referrerClient;

        public async Task<string> Get()
        {
            // referrerClient is set only while a call is connected, so a call made during another
            // returns null.
            if (referrerClient != null)
            {
                Mvx.IoCProvider.Resolve<MvvmCross.Logging.IMvxLog>().Info("Install Referrer: Connection still in use");
                return null;
            }

            // If setup throws, Get returns this empty string, not the null that the listener
            // reports for failures.
            string referrer = string.Empty;

            try
            {
                // The source must exist before StartConnection, because the setup callback
                // completes it.
                tcs = new TaskCompletionSource<string>();
                referrerClient = InstallReferrerClient.NewBuilder(Application.Context).Build();
                referrerClient.StartConnection(this);
                referrer = await tcs.Task;
            }
            catch (Exception ex)
            {
                Mvx.IoCProvider.Resolve<MvvmCross.Logging.IMvxLog>().ErrorException("Install Referrer: Exception occured", ex);
            }
            finally
            {
                // This runs on success and on failure, so the connection is released and both
                // fields are cleared for the next Get.
                referrerClient?.EndConnection();
                referrerClient = null;
                tcs = null;
            }

            return referrer;
        }

        public void OnInstallReferrerSetupFinished(int responseCode)
        {
            if (responseCode == InstallReferrerClient.InstallReferrerResponse.Ok)
            {
                try
                {
                    // Reading the details can throw; the catch still completes tcs so the awaiting
                    // Get finishes.
                    tcs.SetResult(ExtractReferrer(referrerClient.InstallReferrer.InstallReferrer));
                }
                catch (Exception ex)
                {
                    Mvx.IoCProvider.Resolve<MvvmCross.Logging.IMvxLog>().ErrorException("Install Referrer: Exception occured", ex);
                    tcs.SetResult(null);
                }
            }
            else
            {
                Mvx.IoCProvider.Resolve<MvvmCross.Logging.IMvxLog>().Info("Install Referrer: Service or API not available");
                // Any response code other than Ok completes the call with null.
                tcs.SetResult(null);
            }
        }

        private string ExtractReferrer(string referrerUrl)
        {
            if (string.IsNullOrEmpty(referrerUrl))
            {
                return null;
            }

            Mvx.IoCProvider.Resolve<MvvmCross.Logging.IMvxLog>().Info("Referrer-URL from PlayStore: " + referrerUrl);
            // A string beginning with "an." is returned whole, without parsing.
            if (referrerUrl.StartsWith("an."))
            {
                return referrerUrl;
            }

            // Example: "?a=1&referrer=x=y;referrer=z" gives referrer "x=y,z". Extra '=' parts are
            // rejoined, repeated keys are comma-joined, and a key without '=' maps to "".
            var referrerParameters = referrerUrl
                .TrimStart('?')
                .Split(new char[] { '&', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(parameter => parameter.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries))
                .GroupBy(parts => parts[0],
                         parts => parts.Length > 2 ? string.Join("=", parts, 1, parts.Length - 1) : (parts.Length > 1 ? parts[1] : ""))
                .ToDictionary(grouping => grouping.Key,
                              grouping => string.Join(",", grouping));

            // Input with no "referrer" key yields null.
            if (!referrerParameters.ContainsKey("referrer"))
            {
                return null;
            }

            return referrerParameters["referrer"];
        }
        
        public void OnInstallReferrerServiceDisconnected()
        {
            // Clearing the client lets the finally block in Get skip EndConnection, and lets a
            // later Get pass the in-use check.
            referrerClient = null;
            Mvx.IoCProvider.Resolve<MvvmCross.Logging.IMvxLog>().Info("Install Referrer: Connection closed");
        }
    }
}
