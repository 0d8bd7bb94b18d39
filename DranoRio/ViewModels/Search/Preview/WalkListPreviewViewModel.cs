/*
 * Lists the walks that include a given station, with the station and walks taken from the
 * navigation parameters. StartCommand loads the chosen walk's stations in that walk's current
 * locale. It then closes the preview with start parameters that point at the same station inside
 * the chosen walk. A null station list closes the preview with empty start parameters. A network
 * failure shows a warning and leaves the preview open.
 */
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.Walks;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Exceptions.Network;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace DranoRio.ViewModels.Search.Preview
{
    public class WalkListPreviewViewModel : BasePreviewViewModel
    {
        public Station Station => _parameters.Station;
        public System.Collections.Generic.List<Walk> Walks => _parameters.Walks;

        public WalkListPreviewViewModel(IRemoteService client)
            : base(client)
        {
        }

        public MvxNotifyTask LoadStationsTask { get; private set; }

        /// <summary>
        /// A walk has to be selected, and no station load may still be running.
        /// </summary>
        public override IMvxCommand StartCommand => new MvxAsyncCommand<Walk>(async (item) =>
        {
            this.LoadStationsTask = MvxNotifyTask.Create(() => this.LoadStations(item));
            await this.RaisePropertyChanged(() => this.LoadStationsTask);
        }, item => item != null && (this.LoadStationsTask == null || this.LoadStationsTask.IsCompleted));


        private async Task LoadStations(Walk item)
        {
            try
            {
                var stations = await this.DradeNexClient.GetWalkStations(item.Uid, item.Translation.Locale);
                if (stations == null)
                {
                    await this.NavigationService.Close(this, new WalkStartParameters());
                    return;
                }
                // Stations are assigned before the lookup below, which reads the walk's
                // Navigation.
                item.Stations = new ObservableCollection<Station>(stations);
                // This preview's station is found by Uid in the chosen walk, and the result is
                // passed on as is.
                await NavigationService.Close(this, new WalkStartParameters(item, item.Navigation.GetStationById(this.Station.Uid), true));
            }
            catch (NetworkException)
            {
                // The preview stays open, and the command can run again once this task has
                // completed.
                this.ShowNetworkWarning(0);
            }
        }
    }
}
