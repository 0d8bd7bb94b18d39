/*
 * Shows a preview of a whole walk, which is read directly from the navigation parameters. Prepare
 * selects the translation entry that matches the walk's current locale. ChangeTranslationCommand
 * fetches only the localization for the new locale. On a miss or a network failure it shows a
 * message and sets Translation back to the active locale after a short delay. StartCommand loads
 * the stations for whatever locale is active at that moment and closes with start parameters that
 * name no station. Other commands toggle the favourite flag and open the offline download view.
 */
using DranoRio.Utils.Exceptions.Network;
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
    public class WalkPreviewViewModel : BasePreviewViewModel
    {
        private Translation _translation;
        /// <summary>
        /// There is no backing field: Walk always returns whatever base.Prepare stored, and changes
        /// to it are made in place.
        /// </summary>
        public Walk Walk => _parameters.Walk;
        protected IListStorageService ListStorageService { get; }
        public Translation Translation
        {
            get => this._translation;
            set => this.SetProperty(ref this._translation, value);
        }

        public WalkPreviewViewModel(IListStorageService listStorageService, IRemoteService client)
            : base(client)
        {
            ListStorageService = listStorageService;
        }

        public override void Prepare(PreviewParameters parameter)
        {
            base.Prepare(parameter);
            // First throws when Walk.Translations has no entry for the active locale.
            this.Translation = this.Walk.Translations.First(t => t.Locale == this.Walk.Translation.Locale);
        }

        public MvxNotifyTask LoadStationsTask { get; private set; }
        public MvxNotifyTask LoadTranslationTask { get; private set; }

        public IMvxAsyncCommand ToggleFavouriteCommand => new MvxAsyncCommand(async () =>
        {
            this.Walk.IsFavourite = await this.ListStorageService.Toggle(Enums.StorageList.FAVOURITES, this.Walk.Uid);
        });

        public IMvxAsyncCommand NavigateToDownloadmanagerCommand => new MvxAsyncCommand(async () =>
        {
            await this.NavigationService.Navigate<OfflineDataViewModel, Walk>(this.Walk);
        });

        /// <summary>
        /// Blocked when the chosen locale is already active or while an earlier translation load is
        /// running.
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
                // Stations are not reloaded here. They are fetched at start with the locale active
                // at that time, so a language change made before starting decides which stations
                // are loaded.
                var localization = await this.DradeNexClient.GetWalkLocalization(this.Walk.Uid, translation.Locale);
                if (localization == null)
                {
                    this.NotificationService.Show("NotFoundTitle".Localize(), "NotFoundBody".Localize());
                    await this.ResetTranslation();
                    return;
                }

                this.Walk.Translation = localization;
                // Walk.Translation was changed in place on the same object, so all bindings are
                // refreshed.
                await this.RaiseAllPropertiesChanged();
            }
            catch (NetworkException)
            {
                this.ShowNetworkWarning(4);
                await this.ResetTranslation();
            }
        }

        /// <summary>
        /// Takes no parameter and stays disabled while a station load is running.
        /// </summary>
        public override IMvxCommand StartCommand => new MvxAsyncCommand(async () =>
        {
            this.LoadStationsTask = MvxNotifyTask.Create(this.LoadStations);
            await this.RaisePropertyChanged(() => this.LoadStationsTask);
        }, () => this.LoadStationsTask == null || this.LoadStationsTask.IsCompleted);

        private async Task LoadStations()
        {
            try
            {
                var stations = await this.DradeNexClient.GetWalkStations(this._parameters.Walk.Uid, this._parameters.Walk.Translation.Locale);
                if (stations == null)
                {
                    // A null station list still closes the preview, but with empty start
                    // parameters.
                    await this.NavigationService.Close(this, new WalkStartParameters());
                    return;
                }
                this.Walk.Stations = new ObservableCollection<Station>(stations);
                // Passing null for the station means no specific station is chosen.
                await this.NavigationService.Close(this, new WalkStartParameters(this.Walk, null, true));
            }
            catch (NetworkException)
            {
                // The preview stays open, and the command becomes available again once this task
                // completes.
                this.ShowNetworkWarning(0);
            }
        }

        /// <summary>
        /// After a 200 ms wait, the selection is set back to the entry for Walk.Translation's
        /// locale, which the failure paths leave unchanged.
        /// </summary>
        private async Task ResetTranslation()
        {
            await Task.Delay(200);
            this.Translation = this.Walk.Translations.First(t => t.Locale == this.Walk.Translation.Locale);
        }
    }
}
