/*
 * Controls location tracking through the MvvmCross location plugin. It starts with optional
 * options and a required flag, stops, and shows or hides a warning. Permission is requested by
 * call or command.
 */
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Plugin.Location;

namespace DranoRio.Services.Interfaces {

    public interface ILocationService {

        void Start(MvxLocationOptions options = null, bool isRequired = true);
        void Stop();
        void ShowLocationWarning();
        void HideLocationWarning();

        bool IsRequired { get; }
        MvxLocationPermission CurrentPermission { get; }
        IMvxAsyncCommand RequestPermissionCommand { get;  }

        Task<bool> RequestPermissionAsync(bool isRequestFromUser = false);
    }

}
