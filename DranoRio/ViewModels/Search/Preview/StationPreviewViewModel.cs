/*
 * Shows a preview of one station of a walk. Prepare copies the walk and station from the
 * navigation parameters and selects the translation entry that matches the walk's current locale.
 * ChangeTranslationCommand runs LoadTranslation as a notify task. That method fetches the walk's
 * localization and its station list for the new locale together, puts both into the walk, and
 * re-raises every property. If data is missing or the network fails, it shows a message and then
 * sets Translation back to the walk's unchanged locale. The remaining commands toggle the
 * favourite flag, open the offline download view, or close the preview with start parameters for
 * this walk and station.
 */
using DranoRio.Utils.Exceptions.Network;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DranoRio.Enumeration;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Models.Entities.Stations;
using DranoRio.Models.Entities.Translations;
using DranoRio.Models.Entities.Walks;
using Translation = DranoRio.Models.Entities.Walks.Translation;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Offline;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace DranoRio.ViewModels.Search.Preview
{
    public class StationPreviewViewModel : BasePreviewViewModel
    {
        private Walk _walk;
        private Station _station;
        private Translation _translation;
        protected IListStorageService ListStorageService { get; }
        public Walk Walk
        {
            get => this._walk;
            set => this.SetProperty(ref this._walk, value);
        }

        public Station Station
        {
            get => this._station;
            set => this.SetProperty(ref this._station, value);
        }

        public Translation Translation
        {
            get => this._translation;
            set => this.SetProperty(ref this._translation, value);
        }

        public StationPreviewViewModel(IListStorageService listStorageService, IRemoteService client)
            : base(client)
        {
            ListStorageService = listStorageService;
        }

        public override void Prepare(PreviewParameters parameter)
        {
            base.Prepare(parameter);
            this.Walk = this._parameters.Walk;
            this.Station = this._parameters.Station;
            // First throws if no entry in Walk.Translations has the walk's current locale, so the
            // walk must carry its active translation in that list.
            this.Translation = this.Walk.Translations.First(t => t.Locale == this.Walk.Translation.Locale);
        }

        public MvxNotifyTask LoadTranslationTask { get; private set; }
        /// <summary>
        /// The command is blocked when the chosen locale is already active or while an earlier load
        /// is still running, so two loads never overlap.
        /// </summary>
        public IMvxCommand ChangeTranslationCommand => new MvxAsyncCommand<Translation>(async (translation) =>
        {
            this.LoadTranslationTask = MvxNotifyTask.Create(() => this.LoadTranslation(translation));
            await this.RaisePropertyChanged(() => this.LoadTranslationTask);
        }, x => this.Walk.Translation.Locale != x.Locale && (this.LoadTranslationTask == null || this.LoadTranslationTask.IsCompleted));

        private async Task LoadTranslation(Translation translation)
        {
            try
            {
                //get localization and walk stations
                var localizationTask = this.DradeNexClient.GetWalkLocalization(this.Walk.Uid, translation.Locale);
                var stationsTask = this.DradeNexClient.GetWalkStations(this.Walk.Uid, translation.Locale);
                // Both requests start before the await, so they run at the same time. If either
                // throws, WhenAll rethrows the exception, and a NetworkException reaches the catch
                // below.
                await Task.WhenAll(localizationTask, stationsTask).ConfigureAwait(false);

                //return if null
                if (localizationTask.Result == null || stationsTask.Result == null)
                {
                    // The walk is left untouched when either result is missing, so the old locale
                    // stays consistent.
                    this.NotificationService.Show("NotFoundTitle".Localize(), "NotFoundBody".Localize());
                    await this.ResetTranslation();
                    return;
                }

                //update walk translation
                this.Walk.Translation = localizationTask.Result;
                this.Walk.Stations = new ObservableCollection<Station>(stationsTask.Result);
                // The station's translation is replaced with the one found by Uid in the reloaded
                // navigation. If no match is found, the old translation is kept.
                this.Station.Translation = this.Walk.Navigation.GetStationById(this.Station.Uid)?.Translation ?? this.Station.Translation;
                // Walk and Station are changed in place rather than reassigned, so every binding
                // has to be told that everything has changed.
                await this.RaiseAllPropertiesChanged();
            }
            catch (NetworkException)
            {
                this.ShowNetworkWarning(4);
                await this.ResetTranslation();
            }
        }

        /// <summary>
        /// On the failure paths Walk.Translation still holds the old locale, so this puts the
        /// selected Translation back on that entry after a 200 ms wait.
        /// </summary>
        private async Task ResetTranslation()
        {
            await Task.Delay(200);
            this.Translation = this.Walk.Translations.First(t => t.Locale == this.Walk.Translation.Locale);
        }

        public IMvxAsyncCommand ToggleFavouriteCommand => new MvxAsyncCommand(async () =>
        {
            // The flag is set from the value that Toggle returns, not by inverting it locally.
            this.Walk.IsFavourite = await this.ListStorageService.Toggle(Enums.StorageList.FAVOURITES, this.Walk.Uid);
        });

        public IMvxAsyncCommand NavigateToDownloadmanagerCommand => new MvxAsyncCommand(async () =>
        {
            await this.NavigationService.Navigate<OfflineDataViewModel, Walk>(this.Walk);
        });

        public override IMvxCommand StartCommand => new MvxAsyncCommand(async () =>
        {
            // Closes the preview and hands back this walk together with this station as the
            // result.
            await this.NavigationService.Close(this, new WalkStartParameters(this.Walk, this.Station, true));
        });
    }
}
