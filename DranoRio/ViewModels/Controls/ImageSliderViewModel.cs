/*
 * Holds the images for a slider control and tracks which page the user is on. The list arrives
 * through Prepare, and PositionChangedCommand keeps CurrentPosition in step with the visible page.
 * NavigateFullscreenCommand publishes a StationViewChangeRequestMessage for the IMAGES tab
 * carrying that position. The list is written to the state bundle as JSON and read back from it,
 * so it survives the view model being rebuilt.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using DranoRio.Models.Entities.Stations;
using Newtonsoft.Json;
using System.Collections.Generic;
using DranoRio.Framework.Messages;
using DranoRio.Enumeration;
using System.Windows.Input;

namespace DranoRio.ViewModels.Controls
{
    public class ImageSliderViewModel : BaseViewModel, IMvxViewModel<List<Image>>
    {
        private List<Image> _images;

        private IMvxMessenger MessengerService { get; }

        public List<Image> Images { get => _images; private set => SetProperty(ref _images, value); }
        /// <summary>
        /// Starts at 0 and changes only through PositionChangedCommand; it is not saved in the
        /// bundle.
        /// </summary>
        public int CurrentPosition { get; private set; }
        /// <summary>
        /// True from two images upward; a single image gives false.
        /// </summary>
        public bool HasMultipleImages => Images.Count > 1;

        public ImageSliderViewModel(IMvxMessenger messengerService)
        {
            MessengerService = messengerService;
        }

        public void Prepare(List<Image> images)
        {
            Images = images;
        }

        public ICommand PositionChangedCommand => new MvxCommand<int>(position => CurrentPosition = position);
        /// <summary>
        /// CurrentPosition is copied into the message as ImagePosition at the moment the command
        /// runs.
        /// </summary>
        public ICommand NavigateFullscreenCommand => new MvxCommand(() => MessengerService.Publish(new StationViewChangeRequestMessage(this, Enumeration.Enums.StationViewTabBarItem.IMAGES) { ImagePosition = CurrentPosition }));

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // The "images" key must match the key read in ReloadFromBundle.
            bundle.Data["images"] = JsonConvert.SerializeObject(Images);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            Images = JsonConvert.DeserializeObject<List<Image>>(state.Data["images"]);
        }
    }
}
