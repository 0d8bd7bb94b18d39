/*
 * Shows the information page of a walk station from its detail parameters. From this page the user
 * can open links in a web view, open the station's images in a slider, or ask the walk view to
 * switch to navigating to the station. The target is saved as JSON in the state bundle and
 * restored from it.
 */
using System;
using System.Windows.Input;
using FenbeFen.Plugin.Matomo.Utilities.Attributes;
using DranoRio.Framework.Messages;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.ViewModels.Controls;
using DranoRio.ViewModels.Web;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using DranoRio.Enumeration.Types;

namespace DranoRio.ViewModels.WalkView.Fragments.Station.Media
{
	public class StationInformationViewModel : BaseViewModel, IMvxViewModel<StationDetailViewParameters>
	{
		private StationDetailViewParameters _target;
		public StationDetailViewParameters Target
		{
			get { return _target; }
			set { SetProperty(ref _target, value); }
		}

		public IMvxMessenger Messenger { get; }

		public StationInformationViewModel(IMvxMessenger messenger)
		{
			Messenger = messenger;
		}

		public ICommand NavigateWebViewCommand => new MvxAsyncCommand<string>(async url =>
		{
			await NavigationService.Navigate<WebPageViewModel, string>(url);
		});

		public void Prepare(StationDetailViewParameters parameter)
		{
			Target = parameter;
		}

		public IMvxAsyncCommand ShowImageSliderCommand => new MvxAsyncCommand(ShowImageSlider);

		public ICommand NavigateToTargetCommand => new MvxCommand(() =>
		{
			// Does nothing when navigation is disabled for this station.
			if (!Target.Station.Navigation.Settings.IsNavigationEnabled)
				return;

			// The walk view is asked through the messenger to switch to the target-station
			// navigation fragment.
			var message = new WalkViewChangeRequestMessage(this, WalkFragmentViews.NAVIGATE_TARGET_STATION);
			Messenger.Publish(message);
		});

		private async System.Threading.Tasks.Task ShowImageSlider()
		{
			await NavigationService.Navigate<ImageSliderViewModel, System.Collections.Generic.List<Models.Entities.Stations.Image>>(Target.Station.Translation.Media.Images);
		}

		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
			base.SaveStateToBundle(bundle);
			// Stored as JSON under "target"; ReloadFromBundle reads the same key.
			bundle.Data["target"] = JsonConvert.SerializeObject(Target);
		}

		protected override void ReloadFromBundle(IMvxBundle state)
		{
			base.ReloadFromBundle(state);
			// Throws if the bundle has no "target" entry.
			Target = JsonConvert.DeserializeObject<StationDetailViewParameters>(state.Data["target"]);
		}
	}
}
