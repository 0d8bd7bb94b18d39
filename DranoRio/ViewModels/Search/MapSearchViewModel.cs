/*
 * Shows walks on a map around the user's location and reloads them as the user moves. Location
 * messages update UserLocation, which triggers a refresh on the first fix or once the user is more
 * than DISTANCE_UPDATE metres from the point of the last load. The Filter adds the location and
 * the stored radius to the query. Results are merged into the existing Walks as a diff rather than
 * replacing the collection, and a successful load raises the cluster interaction. Subscriptions
 * are made when the view is created, location tracking starts when it appears, and both end only
 * when the view finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.Settings;
using FenbeFen.Plugin.Matomo.Utilities.Attributes;
using DranoRio.Enumeration.Attributes;
using DranoRio.Enumeration.Extensions;
using DranoRio.Enumeration.Types;
using DranoRio.Framework.Messages;
using DranoRio.Models.Entities.Locations;
using DranoRio.Services.Interfaces;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.ViewModels.Search.Filter;
using MvvmCross.Commands;
using MvvmCross.Plugin.Location;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using DranoRio.Models.Entities.Walks;

namespace DranoRio.ViewModels.Search
{
	[Tracking("/search/map")]
	public class MapSearchViewModel : BaseFilterableViewModel
	{
		/// <summary>
		/// Distance in metres; the walks are reloaded only after the
		/// user has moved further than this.
		/// </summary>
		private const int DISTANCE_UPDATE = 100;

		protected MvxSubscriptionToken LocationPermissionToken { get; set; }
		protected MvxSubscriptionToken LocationToken { get; set; }

		public ILocationService LocationService { get; }
		public IMvxMessenger Messenger { get; }

		private MvxObservableCollection<Walk> _walks = new MvxObservableCollection<Walk>();
		public MvxObservableCollection<Walk> Walks
		{
			get { return _walks; }
			set
			{
				SetProperty(ref _walks, value);
			}
		}

		private readonly MvxInteraction<bool> _clusterInteraction = new MvxInteraction<bool>();
		public IMvxInteraction<bool> ClusterInteraction => _clusterInteraction;

		/// <summary>
		/// True only for Granted permission; OnLocationAuthChange re-raises it whenever the
		/// permission changes.
		/// </summary>
		public bool IsLocationEnabled => LocationService.CurrentPermission == MvxLocationPermission.Granted;
		/// <summary>
		/// Set only in LoadWalks, so movement is measured from where the walks were last loaded,
		/// not from the previous fix.
		/// </summary>
		public Coordinate LastLocationOnUpdate { get; private set; }

		public Coordinate UserLocation { get; private set; }

		/// <summary>
		/// Reads the DISTANCE filter setting as a double, defaulting to 25, and truncates it, so
		/// 12.7 becomes 12.
		/// </summary>
		public int Radius => (int)SettingsService.Get<double>(DranoRio.Enumeration.Enums.Filter.DISTANCE.GetAttribute<SettingAttribute>().StorageKey, 25);

		public MapSearchViewModel(ISettings settingsService, ILocationService locationService, IRemoteService client, IMvxMessenger messenger) : base(settingsService, client)
		{
			Messenger = messenger;
			LocationService = locationService;
		}

		private void SetUserLocation(Coordinate location)
		{
			UserLocation = location;

			// With no recorded load point yet (the first fix), refresh at once.
			if (LastLocationOnUpdate == default)
			{
				Refresh();
			}
			else if (LastLocationOnUpdate.GetDistance(UserLocation) * 1000 > DISTANCE_UPDATE)
			{
				Refresh();
			}

			RaisePropertyChanged(() => UserLocation);
		}

		protected virtual void OnLocationAuthChange(LocationAuthorizationChangedMessage locationAuth)
		{
			RaisePropertyChanged(() => IsLocationEnabled);
		}

		private void OnLocationChange(LocationMessage tracker)
		{
			SetUserLocation(tracker.Location);
		}

		public IMvxAsyncCommand<Walk> SelectedItemChangedCommand
		{
			get
			{
				return new MvxAsyncCommand<Walk>(async (item) =>
				{
					// A null or default selection is ignored.
					if (item != default)
						await SelectWalk(item);
				});
			}
		}

		public override Dictionary<string, object> Filter
		{
			get
			{
				var queryParams = base.Filter;

				// Without a location fix the query carries no position or distance.
				if (UserLocation != default)
				{
					queryParams.Add("latlng", UserLocation.ToString());
					queryParams.Add("distance", Radius);
				}

				return queryParams;
			}
		}

		protected override async Task<bool> LoadWalks()
		{
			// Recording the point before loading gives SetUserLocation its reference for the next
			// distance check.
			LastLocationOnUpdate = UserLocation;

			// With no location yet, the load is deferred by marking NeedsUpdate and reporting
			// failure.
			if (LastLocationOnUpdate == default)
			{
				NeedsUpdate = true;
				return false;
			}

			var succeeded = await base.LoadWalks();

			if(succeeded)
			{
				// Tells the view to recluster the markers, but only after a successful load.
				_clusterInteraction.Raise(true);
			}

			return succeeded;
		}

		protected override void Refresh()
		{
			base.Refresh();
			// The radius setting may have changed, so bindings are told to re-read it.
			RaisePropertyChanged(() => Radius);
		}

		/// <summary>
		/// Instead of replacing the collection, only the difference is applied, so markers still in
		/// the result stay on the map. The isInitialLoad flag is not used here.
		/// </summary>
		protected override void SetUpdateResult(Models.Entities.System.List.PageResult<Walk> result, bool isInitialLoad = true)
		{
			// The first result is added in full.
			if (Walks.Count == 0)
			{
				UpdateWalks(result.Items);
				return;
			}

			// Except compares walks by their equality and is materialised with ToList before Walks
			// is changed. Example: Walks {A,B,C} and result {B,C,D} give deleted {A} and added
			// {D}.
			var deleted = Walks.ToList().Except(result.Items).ToList();
			var added = result.Items.Except(Walks.ToList()).ToList();

			UpdateWalks(deleted, true);
			UpdateWalks(added);
		}

		private void UpdateWalks(List<Walk> walks, bool isDelete = false)
		{
			// A null or empty list changes nothing.
			if (walks == default || walks.Count == default)
			{
				return;
			}

			// Items are added or removed one at a time, so each change raises its own collection
			// notification.
			foreach (var target in walks)
			{
				if (isDelete)
				{
					Walks.Remove(target);
				}
				else
				{
					Walks.Add(target);
				}
			}
		}

		public override void ViewCreated()
		{
			base.ViewCreated();
			// A recreated view replaces the subscriptions kept from the one before.
			LocationToken?.Dispose();
			LocationPermissionToken?.Dispose();
			LocationToken = Messenger.Subscribe<LocationMessage>(OnLocationChange);
			LocationPermissionToken = Messenger.Subscribe<LocationAuthorizationChangedMessage>(OnLocationAuthChange);
		}

		public override void ViewAppearing()
		{
			base.ViewAppearing();
			// Tracking starts each time the view appears but stops only in ViewDestroy when the
			// view finishes.
			LocationService.Start();
		}

		public override void ViewDestroy(bool viewFinishing = true)
		{
			// Tracking and subscriptions stay active while the view is only being recreated.
			if (viewFinishing)
			{
				LocationService.Stop();
				LocationToken?.Dispose();
				LocationPermissionToken?.Dispose();
			}

			base.ViewDestroy(viewFinishing);
		}
	}
}
