/*
 * Backs an image slider for a station. It holds an array of images and the index of the current
 * one. Setting Position re-raises the current image and whether its caption shows, which depends
 * on both the image having content and the user's caption toggle. One command publishes a message
 * that asks the station screen to switch to its information tab. The array and index are kept in
 * the bundle across recreation.
 */
using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Messages;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Models.Entities.Stations;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System.Windows.Input;

namespace DranoRio.ViewModels.WalkView.Fragments.Station.Media
{
    public class StationImageViewModel : BaseViewModel, IMvxViewModel<ImageSliderParameters>
    {
        #region -- Private properties --
        /// <summary>
        /// Index range for Position is 0 to Length - 1, because CurrentSelected indexes this array
        /// directly.
        /// </summary>
        private Image[] _images;
        private int _position;
        #endregion
        #region -- Public properties--

        private IMvxMessenger MessengerService { get; }
        public Image[] Images
        {
            get => _images;
            private set => SetProperty(ref _images, value);
        }

        public int Position
        {
            get => _position;
            set
            {
                // SetProperty raises Position only on a change, but the two dependent properties
                // are raised every time.
                SetProperty(ref _position, value);
                RaisePropertyChanged(() => CurrentSelected);
                RaisePropertyChanged(() => IsCaptionVisible);
            }
        }

        /// <summary>
        /// Captions start on; the user's toggle persists while moving between images.
        /// </summary>
        private bool _isCaptionEnabled = true;

        public bool IsCaptionEnabled
        {
            get => _isCaptionEnabled;
            set
            {
                SetProperty(ref _isCaptionEnabled, value);
                RaisePropertyChanged(() => IsCaptionVisible);
            }

        }

        public Image CurrentSelected => Images[Position];
        /// <summary>
        /// An image whose IsContentAvailable is false hides the caption even when captions are
        /// enabled.
        /// </summary>
        public bool IsCaptionVisible => CurrentSelected.IsContentAvailable && IsCaptionEnabled;
        #endregion

        #region -- Constructor --
        public StationImageViewModel(IMvxMessenger messengerService)
        {
            IsNetworkRequired = true;
            MessengerService = messengerService;
        }
        #endregion
        #region -- Prepare --
        public void Prepare(ImageSliderParameters parameter)
        {
            // Images must be set before Position, because the Position setter raises
            // CurrentSelected, which reads Images.
            Images = parameter.Images;
            Position = parameter.Position;
        }
        #endregion

        #region -- Commands --
        public ICommand NavigateToInformationTab
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // StationViewModel subscribes to this message and navigates to its information
                    // view.
                    MessengerService.Publish(new StationViewChangeRequestMessage(this, StationViewTabBarItem.INFORMATION));
                });
            }
        }

        public ICommand ToggleCaption
        {
            get
            {
                return new MvxCommand(() =>
                {
                    IsCaptionEnabled = !IsCaptionEnabled;
                });
            }
        }

        public ICommand PositionChangedCommand
        {
            get
            {
                // The slider reports the new index, which goes through the Position setter so the
                // caption state follows.
                return new MvxCommand<int>(position =>
                {
                    Position = position;
                });
            }
        }
        #endregion
        #region -- Overrides --
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data["images"] = JsonConvert.SerializeObject(Images);
            bundle.Data["position"] = Position.ToString();
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            // Restored in the same order as Prepare: the array first, then the index that reads
            // from it.
            Images = JsonConvert.DeserializeObject<Image[]>(state.Data["images"]);
            Position = int.Parse(state.Data["position"]);
        }
        #endregion

    }
}
