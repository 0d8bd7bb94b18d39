/*
 * Lets the user step through a station's videos and opens the selected one in the web client.
 * Index is zero-based and wraps at both ends. ListIndex and Count feed the display. Each step
 * opens the newly selected video at once. The list and position are saved to the state bundle and
 * restored from it.
 */
using System.Collections.Generic;
using FenbeFen.Plugin.Matomo.Utilities.Attributes;
using DranoRio.Enumeration.Extensions;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Models.Entities.System;
using DranoRio.ViewModels.Web;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace DranoRio.ViewModels.WalkView.Fragments.Station.Media
{
	public class StationVideoViewModel : BaseViewModel, IMvxViewModel<StationDetailViewParameters>
	{
		private int _index;

		private List<Asset> _videos;

		public int Index
		{
			get { return _index; }
			set
			{
				SetProperty(ref _index, value);
				// ListIndex depends on Index, so it is raised here as well.
				RaisePropertyChanged(() => ListIndex);
			}
		}

		/// <summary>
		/// One-based position for display: Index 0 shows as 1.
		/// </summary>
		public int ListIndex => Index + 1;

		public int Count => Videos.Count;
		public bool HasMultipleVideos => Count > 1;

		public List<Asset> Videos
		{
			get { return _videos; }
			set
			{
				SetProperty(ref _videos, value);
				// Count depends on the list, so it is raised here as well.
				RaisePropertyChanged(() => Count);
			}
		}

		public StationVideoViewModel()
		{
		}

		public void Prepare(StationDetailViewParameters parameter)
		{
			Videos = parameter.Station.Translation.Media.Videos;
		}

		private async System.Threading.Tasks.Task ChangeVideo(bool isForward)
		{
			// Wraps at both ends. With 3 videos, forward from index 2 goes to 0, and back from 0
			// goes to 2.
			if (isForward && (Index + 1) >= Count)
			{
				Index = 0;
			}
			else if (!isForward && (Index - 1) < 0)
			{
				Index = Count - 1;
			}
			else
			{
				Index += isForward ? 1 : -1;
			}

			// Stepping opens the newly selected video immediately.
			await NavigateToVideoClient.ExecuteAsync();
		}

		public IMvxAsyncCommand GoToPreviousVideoCommand => new MvxAsyncCommand(() => ChangeVideo(false));

		public IMvxAsyncCommand GoToNextVideoCommand => new MvxAsyncCommand(() => ChangeVideo(true));

		public IMvxAsyncCommand NavigateToVideoClient =>
			new MvxAsyncCommand(() => NavigationService.Navigate<WebClientViewModel, WebClientParameters>(
				new WebClientParameters(Videos[Index].Resource, true)));

		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
			base.SaveStateToBundle(bundle);
			bundle.Data["videos"] = JsonConvert.SerializeObject(Videos);
			bundle.Data["index"] = Index.ToString();
		}

		protected override void ReloadFromBundle(IMvxBundle state)
		{
			base.ReloadFromBundle(state);
			// Videos is restored before Index so that Count and the indexed lookup refer to the
			// restored list.
			Videos = JsonConvert.DeserializeObject<List<Asset>>(state.Data["videos"]);
			Index = int.Parse(state.Data["index"]);
		}
	}
}
