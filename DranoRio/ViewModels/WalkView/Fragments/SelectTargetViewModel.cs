using System.Collections.Generic;
using System.Threading.Tasks;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.ViewModels.WalkView.Fragments.Target;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace DranoRio.ViewModels.WalkView.Fragments
{
    /// <summary>
    /// Hosts the stop list and, when the walk has navigation enabled, the stop map as child views.
    /// </summary>
    public class SelectTargetViewModel : BaseWalkViewModel, IMvxViewModel<SelectTargetViewParameters>
    {
        public int InitialVisibleIndex { get; private set; }

        public bool IsMapViewEnabled => Walk.Navigation.Settings.IsNavigationEnabled;

        public SelectTargetViewModel(IMvxMessenger messenger) : base(messenger) { }

        #region Commands

        /// <summary>
        ///     Gets the show initial view models command.
        /// </summary>
        /// <value>The show initial view models command.</value>
        public IMvxAsyncCommand ShowInitialViewModelsCommand
        {
            get
            {
                return new MvxAsyncCommand(ShowInitialViewModels);
            }
        }

        #endregion

        public void Prepare(SelectTargetViewParameters parameter)
        {
            if (parameter.ViewModelType == typeof(TargetMapViewModel))
            {
                // Index 1 is the map page, which is the second view pushed in
                // ShowInitialViewModels; in all other cases the list at index 0 is shown first.
                InitialVisibleIndex = 1;
            }
        }

        private async Task ShowInitialViewModels()
        {
            // The list is always shown, and the map is added only when navigation is enabled. The
            // map is navigated to once the list is shown, so it is the second page.
            var tasks = new List<Task>
            {
                NavigationService.Navigate<TargetListViewModel>()
            };

            if (IsMapViewEnabled)
            {
                await tasks[0];
                tasks.Add(NavigationService.Navigate<TargetMapViewModel>());
            }

            await Task.WhenAll(tasks);
        }

        protected override void TrackView()
        {
            AnalyticsService.TrackPage(
                "Stationsauswahl",
                $"/walks/{Walk.Slug}/{Walk.Translation.Locale}/stations");
        }
    }
}
