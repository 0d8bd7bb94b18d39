/*
 * Edits the search filters (distance, categories and language) and reports on close whether any
 * setting changed. Distance is rounded and saved to settings on every assignment. The settings
 * Changed event is handled only while the view is shown, and any change event sets
 * HasFilterChanged. CloseCommand passes that flag back as the result. ViewDestroy cancels a close
 * completion source that is still pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Acr.Settings;
using FenbeFen.Plugin.GeoLocator;
using DranoRio.Enumeration;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Extensions;
using DranoRio.Models.Entities.UI;
using DranoRio.Models.Entities.Walks;
using DranoRio.ViewModels.Search.List;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace DranoRio.ViewModels.Search.Filter
{
    public class SearchFilterViewModel : BaseViewModel, IMvxViewModelResult<bool>
    {
        private List<CategorieItem> _categories;
        private LanguageFilter _languageFilter;
        private double _distance;

        protected ISettings SettingsService { get; private set; }

        public bool HasFilterChanged { get; private set; }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public double Distance
        {
            get => _distance;
            set
            {
                // Math.Round rounds to even by default, so 12.6 becomes 13 and 12.5 becomes 12.
                _distance = Math.Round(value);
                // This also runs for the load in Prepare. The Changed handler is attached only in
                // ViewAppearing, so that load does not mark the filter as changed.
                SettingsService.Set(Enums.Filter.DISTANCE.GetAttribute<SettingAttribute>().StorageKey, _distance);
                RaisePropertyChanged(() => Distance);
                RaisePropertyChanged(() => FormattedDistance);
            }
        }

        /// <summary>
        /// For example, a distance of 25 is shown as "25 km".
        /// </summary>
        public string FormattedDistance => $"{Distance} km";

        public List<CategorieItem> Categories
        {
            get => _categories;
            private set => SetProperty(ref _categories, value);
        }

        public LanguageFilter LanguageFilter
        {
            get => _languageFilter;
            private set => SetProperty(ref _languageFilter, value);
        }

        public SearchFilterViewModel(ISettings settings)
        {
            SettingsService = settings;
        }

        public override void Prepare()
        {
            base.Prepare();

            // Falls back to 25 km when no distance is stored.
            Distance = SettingsService.Get(
                Enums.Filter.DISTANCE.GetAttribute<SettingAttribute>().StorageKey,
                25.0);

            // Creates one item for each defined WalkCategorie value.
            Categories = Enum.GetValues(typeof(Enums.WalkCategorie)).Cast<Enums.WalkCategorie>()
                .Select(c => new CategorieItem(c)).ToList();

            LanguageFilter = new LanguageFilter();
        }

        protected void SettingChanged(object sender,  SettingChangeEventArgs e)
        {
            // A change to any setting key counts, not only filter keys. The flag is never reset to
            // false in this class.
            HasFilterChanged = true;
        }

        /// <summary>
        /// The close result tells the caller whether any setting changed while the view was shown.
        /// </summary>
        public override IMvxAsyncCommand CloseCommand => new MvxAsyncCommand(async () => await NavigationService.Close(this, HasFilterChanged));
                

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            SettingsService.Changed += SettingChanged;
        }

        public override void ViewDisappeared() 
        {
            base.ViewDisappeared();

            SettingsService.Changed -= SettingChanged;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The waiting caller is cancelled only when the view is finishing and the task is
            // still pending. TrySetCanceled has no effect on a task that has already completed.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
                CloseCompletionSource?.TrySetCanceled();

            base.ViewDestroy(viewFinishing);
        }
    }
}
