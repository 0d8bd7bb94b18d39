using DranoRio.Models.Entities.Walks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DranoRio.ViewModels.WalkView
{
    /// <inheritdoc cref="IMvxViewModelResult{T}"/>
    public class LanguageSelectorViewModel : BaseViewModel, IMvxViewModel<Walk, string>
    {
        /// <summary>
        /// Current navigation walk.
        /// </summary>
        private Walk Walk { get; set; }

        /// <summary>
        /// Backfield for <see cref="Translations"/> property.
        /// </summary>
        private string[] _translations;

        /// <summary>
        /// Backfield for <see cref="CurrentSelected"/> property.
        /// </summary>
        private int _currentSelected;

        /// <summary>
        /// All trnaslatiosn available as an array.
        /// </summary>
        public string[] Translations
        {
            get => _translations;
            private set => SetProperty(ref _translations, value);
        }

        /// <summary>
        /// Currently selected translation in the list.
        /// </summary>
        public int CurrentSelected
        {
            get => _currentSelected;
            set => SetProperty(ref _currentSelected, value);
        }

        /// <inheritdoc cref="IMvxViewModelResult{T}"/>
        public void Prepare(Walk walk)
        {
            Walk = walk;
        }

        /// <inheritdoc />
        public override Task Initialize()
        {
            // Translations and indices share the order of Walk.Translations, so CurrentSelected
            // indexes both.
            Translations = Walk.Translations.Select(t => t.Locale).ToArray();
            // Yields -1 when the current locale is not among the translations.
            CurrentSelected = Walk.Translations.ToList().FindIndex(t => t.Locale == Walk.Translation.Locale);
            return base.Initialize();
        }

        /// <summary>
        /// Close the screen with the selected locale as result, or none when nothing is selected.
        /// </summary>
        public IMvxAsyncCommand Apply => new MvxAsyncCommand(async () =>
            await NavigationService.Close(this, Walk.Translations.ElementAtOrDefault(CurrentSelected)?.Locale));

        /// <summary>
        /// Close the screen without a result.
        /// </summary>
        public override IMvxAsyncCommand CloseCommand => new MvxAsyncCommand(async () =>
            await NavigationService.Close(this, (string)null));

        /// <inheritdoc />
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        /// <inheritdoc />
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            // The walk is stored in the bundle because Prepare is not called again when the view
            // model is rebuilt from saved state.
            bundle.Data["walk"] = JsonConvert.SerializeObject(Walk);
        }

        /// <inheritdoc />
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            Walk = JsonConvert.DeserializeObject<Walk>(state.Data["walk"]);
        }
    }
}
