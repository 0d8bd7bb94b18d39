/*
 * Lets the user pick a walk station from a list; the selected station is published as a
 * destination change request that also asks for the target station view.
 */
using DranoRio.Enumeration.Types;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.Stations;
using MvvmCross.Commands;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using System.Windows.Input;

namespace DranoRio.ViewModels.WalkView.Fragments.Target
{
    public class TargetListViewModel : BaseWalkViewModel
    {
        public TargetListViewModel(IMvxMessenger messenger) : base(messenger) { }

        public ICommand SelectedStationViewCommand
        {
            get
            {
                return new MvxCommand<DranoRio.Models.Entities.Stations.Station>(item =>
                {
                    // The messenger is resolved from the IoC container, not taken from the
                    // constructor argument, and the request carries VIEW_TARGET_STATION as the
                    // view to show.
                    MvxIoCProvider.Instance
                    .Resolve<IMvxMessenger>()
                    .Publish(new WalkDestinationChangeRequestMessage(this, item, WalkFragmentViews.VIEW_TARGET_STATION));
                });
            }
        }
    }
}
