/*
 * Hosts a station's detail screen and its tab bar. Setting Target rebuilds the list of visible
 * tabs from the station's media. A messenger subscription made in the constructor receives tab
 * change requests and navigates to the information, image, video or audio view model. The first
 * appearance after Prepare opens the information view. Target and the selected tab survive
 * recreation through the bundle.
 */
using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Messages;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Models.Entities.UI;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.WalkView.Fragments.Station.Media;
using MediaManager.Library;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DranoRio.ViewModels.WalkView.Fragments.Station
{
    public class StationViewModel : BaseViewModel, IMvxViewModel<StationDetailViewParameters>
    {
        #region -- Private properties --

        private StationDetailViewParameters _target;
        private MvxObservableCollection<TabItem> _visibleContentAreas;

        #endregion

        #region -- Public properties --

        /// <summary>
        /// The audio tab is never stored here, so this keeps the last non-audio tab.
        /// </summary>
        public StationViewTabBarItem CurrentSelectedAreaTab { get; private set; }
        /// <summary>
        /// Set only by Prepare, so a view model restored from the bundle does not open the
        /// information view again.
        /// </summary>
        public bool PerformActionOnAppearing { get; private set; }
        /// <summary>
        /// Held for the lifetime of the subscription and disposed in ViewDestroy to unsubscribe.
        /// </summary>
        private MvxSubscriptionToken TabChangeRequestToken { get; }

        public StationDetailViewParameters Target
        {
            get => _target;
            set
            {
                SetProperty(ref _target, value);
                // Runs on every assignment, including the restore in ReloadFromBundle, so the tabs
                // always match the current station.
                PrepareMedia();
            }
        }

        /// <summary>
        /// A station without an audio resource gets no audio tab.
        /// </summary>
        public bool IsAudioEnabled => this.Target.Station.Translation.Media.Audio != null;
        public bool IsVideoEnabled => this.Target.Station.Translation.Media.Videos.Count > 0;

        public MvxObservableCollection<TabItem> VisibleContentAreas
        {
            get => _visibleContentAreas;
            set => SetProperty(ref _visibleContentAreas, value);
        }
     
        #endregion

        #region -- Constructor --

        public StationViewModel(IMvxMessenger messenger)
        {
            TabChangeRequestToken = messenger.Subscribe<StationViewChangeRequestMessage>(OnTabChangeRequest);
        }

        #endregion

        #region -- Prepare --

        public void Prepare(StationDetailViewParameters parameter)
        {
            PerformActionOnAppearing = true;
            // Matches the view that ViewAppearing opens first.
            CurrentSelectedAreaTab = StationViewTabBarItem.INFORMATION;

            this.Target = parameter;
        }

        #endregion

        #region -- Protected --

        protected void PrepareMedia()
        {
            // Information and images are always present. Audio and then video are appended, so a
            // station with audio but no videos gets three tabs in that order.
            var visibleContents = new List<TabItem>()
            {
                new TabItem((int) StationViewTabBarItem.INFORMATION, "tab_information", "tab_information_selected", "TabInformation".Localize("", nameof(StationViewModel))),
                new TabItem((int) StationViewTabBarItem.IMAGES, "tab_image", "tab_image_selected", "TabImages".Localize("", nameof(StationViewModel)))
            };

            if (IsAudioEnabled)
            {
                visibleContents.Add(new TabItem((int)StationViewTabBarItem.AUDIO, "tab_audio", "tab_audio_selected", "TabAudio".Localize("", nameof(StationViewModel))));
            }

            if (IsVideoEnabled)
            {
                visibleContents.Add(new TabItem((int)StationViewTabBarItem.VIDEO, "tab_video", "tab_video_selected", "TabVideo".Localize("", "StationViewVideo")));
            }

            VisibleContentAreas = new MvxObservableCollection<TabItem>(visibleContents);
        }
        #endregion

        #region -- Overrides --

        /// <summary>
        /// Being async void, exceptions from navigation are not observed by the messenger.
        /// </summary>
        protected virtual async void OnTabChangeRequest(StationViewChangeRequestMessage request)
        {
            // A request for the tab already selected is ignored.
            if (CurrentSelectedAreaTab == request.Request)
                return;

            // Audio is left out so that the selected tab stays, for example, IMAGES while the
            // audio player is open; a later audio request then still passes the check above and
            // navigates again.
            if (request.Request != StationViewTabBarItem.AUDIO)
            {
                CurrentSelectedAreaTab = request.Request;
            }

            switch (request.Request)
            {
                case StationViewTabBarItem.INFORMATION:
                    await NavigationService.Navigate<Media.StationInformationViewModel, StationDetailViewParameters>(this.Target);
                    break;
                case StationViewTabBarItem.IMAGES:
                    AnalyticsService.TrackEvent("Station", "Images", this.Target.Station.Translation.Title, this.Target.Station.Uid);
                    // The slider opens at the image index carried by the request.
                    await NavigationService.Navigate<StationImageViewModel, ImageSliderParameters>(new ImageSliderParameters(this.Target.Station.Translation.Media.Images.ToArray(), request.ImagePosition));

                    break;
                case StationViewTabBarItem.VIDEO:

                    // Without videos nothing navigates, although CurrentSelectedAreaTab has
                    // already been set to VIDEO above.
                    if (IsVideoEnabled)
                    {
                        AnalyticsService.TrackEvent("Station", "Video", this.Target.Station.Translation.Title, this.Target.Station.Uid);
                        await NavigationService.Navigate<StationVideoViewModel, StationDetailViewParameters>(this.Target);
                    }
                    break;
                case StationViewTabBarItem.AUDIO:
                    if (IsAudioEnabled)
                    {
                        AnalyticsService.TrackEvent("Station", "Audio", this.Target.Station.Translation.Title, this.Target.Station.Uid);
                        // The player gets a remote audio item labelled with the walk name as album
                        // and the station title.
                        await NavigationService.Navigate<StationAudioViewModel, IMediaItem>(
                            new MediaItem(this.Target.Station.Translation.Media.Audio.Resource)
                            {
                                Album = BaseWalkViewModel.Walkname,
                                Title = this.Target.Station.Translation.Title,
                                MediaType = MediaType.Audio,
                                MediaLocation = MediaLocation.Remote
                            });
                    }
                    break;
            }
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data["target"] = JsonConvert.SerializeObject(this.Target);
            // The enum is stored as its integer text and cast back in ReloadFromBundle.
            bundle.Data["currentSelectedAreaTab"] = ((int)CurrentSelectedAreaTab).ToString();
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            // Assigning through the setter rebuilds the visible tabs for the restored station.
            this.Target = JsonConvert.DeserializeObject<StationDetailViewParameters>(state.Data["target"]);
            CurrentSelectedAreaTab = (StationViewTabBarItem)int.Parse(state.Data["currentSelectedAreaTab"]);
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            if (PerformActionOnAppearing)
            {
                // Cleared before awaiting, so a second appearance during the navigation does not
                // navigate twice.
                PerformActionOnAppearing = false;
                await NavigationService.Navigate<Media.StationInformationViewModel, StationDetailViewParameters>(this.Target);
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            if (viewFinishing)
            {
                // Only when finishing; a recreated view keeps this view model and still needs the
                // subscription.
                TabChangeRequestToken?.Dispose();
            }
            base.ViewDestroy(viewFinishing);
        }

        #endregion

    }
}
