/*
 * Base for preview screens that receive PreviewParameters and return WalkStartParameters to their
 * caller. Subclasses supply StartCommand. The close command returns a null result, and a pending
 * close completion source is cancelled when the view finishes, so a caller awaiting the result
 * does not wait forever.
 */
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Services.Interfaces.Remote;
using DranoRio.ViewModels.WalkView;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Threading.Tasks;

namespace DranoRio.ViewModels.Search.Preview
{
	public abstract class BasePreviewViewModel : BaseViewModel, IMvxViewModel<PreviewParameters, WalkStartParameters>
	{
		protected PreviewParameters _parameters;
		public abstract IMvxCommand StartCommand { get; }
		protected IRemoteService DradeNexClient { get; }

		public BasePreviewViewModel(IRemoteService client)
		{
			DradeNexClient = client;
		}

		public virtual void Prepare(PreviewParameters parameter)
		{
			_parameters = parameter;
		}

		public override IMvxAsyncCommand CloseCommand => new MvxAsyncCommand(async () =>
		{
			// A null result tells the caller that no walk is to be started.
			await NavigationService.Close<WalkStartParameters>(this, null);
		});

		public TaskCompletionSource<object> CloseCompletionSource { get; set; }
		public override void ViewDestroy(bool viewFinishing = true)
		{
			// Cancel only if the source exists and has not already completed or faulted.
			if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
			{
				CloseCompletionSource?.TrySetCanceled();
			}

			base.ViewDestroy(viewFinishing);
		}
	}
}
