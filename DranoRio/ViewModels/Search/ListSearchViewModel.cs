/*
 * Sets up the search screen that hosts the explore, favourite and history lists and opens all
 * three child view models together. The parameterless Prepare builds the map from child type to
 * fragment index and sets a default starting parameter on Explore, which Prepare(parameter)
 * replaces if it runs afterwards. InitialVisibleIndex looks up the starting type in that map, and
 * the command navigates to every child. When the view finally closes, it publishes a purge
 * message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FenbeFen.Plugin.Matomo.Utilities.Attributes;
using DranoRio.Enumeration.Extensions;
using DranoRio.Enumeration.Types;
using DranoRio.Framework.Messages;
using DranoRio.Framework.Navigation;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Utils.Extensions;
using DranoRio.ViewModels.Search.List;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace DranoRio.ViewModels.Search
{
	public class ListSearchViewModel : BaseViewModel, IMvxViewModel<SearchViewParameters>
	{
		private SearchViewParameters _initialParams;
		private Dictionary<Type, int> _listViewModels;

		/// <summary>
		/// Throws KeyNotFoundException if the starting type is not one of the three mapped types;
		/// for ExploreViewModel the result is (int)SearchViewFragment.EXPLORE.
		/// </summary>
		public int InitialVisibleIndex => _listViewModels[_initialParams.ViewModelType];

		public IMvxAsyncCommand ShowInitialViewModelsCommand => new MvxAsyncCommand(ShowInitialViewModels);

		private IMvxMessenger Messenger { get; }

		public ListSearchViewModel(IMvxMessenger messenger)
		{
			Messenger = messenger;
		}

		public void Prepare(SearchViewParameters parameter)
		{
			_initialParams = parameter;
		}

		public override void Prepare()
		{
			_listViewModels = new Dictionary<Type, int>
			{
				{ typeof(ExploreViewModel), (int)SearchViewFragment.EXPLORE},
				{ typeof(FavouriteViewModel), (int)SearchViewFragment.FAVORITE},
				{ typeof(HistoryViewModel), (int)SearchViewFragment.HISTORY},
			};

			_initialParams = new SearchViewParameters(typeof(ExploreViewModel));
		}

		private async Task ShowInitialViewModels()
		{
			var tasks = new List<Task>();

			// Only Explore receives the search term. The navigations run concurrently and are
			// awaited together.
			foreach (var viewModel in _listViewModels)
			{
				if (viewModel.Key == typeof(ExploreViewModel))
				{
					tasks.Add(NavigationService.Navigate(viewModel.Key, _initialParams.Term));
				}
				else
				{
					tasks.Add(NavigationService.Navigate(viewModel.Key));
				}
			}

			await Task.WhenAll(tasks);
		}

		public override void ViewDestroy(bool viewFinishing = true)
		{
			// A view that is destroyed but not finishing, for example one being recreated, sends
			// no purge.
			if (viewFinishing)
			{
				Messenger.Publish(new PurgeMessage(this));
			}

			base.ViewDestroy(viewFinishing);
		}
	}
}
