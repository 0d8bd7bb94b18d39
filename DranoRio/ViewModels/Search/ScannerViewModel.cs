/*
 * Handles a scanned or linked code value: the MetaService extracts a typed result, which is then
 * routed to the matching preview. Links matching the navigation route open this view model, and
 * Init turns their query into InitMetaValue. ProcessMetaCommand runs ProcessMetaValue as a notify
 * task. That method maps each known failure type to a notification, or to a log entry for
 * timeouts, and returns false. Branding results open a branding preview and show a success notice
 * when it is accepted. Other types go through PreviewService, and the returned start parameters
 * open the walk view.
 */
using System;
using System.Threading.Tasks;
using FenbeFen.Plugin.Matomo.Utilities.Attributes;
using FenbeFen.Plugin.Notifications.Enums;
using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Framework.Navigation.Results;
using DranoRio.Models.Entities.Account;
using DranoRio.Models.Entities.Walks;
using DranoRio.Services.Interfaces;
using DranoRio.Utils.Exceptions.Network;
using DranoRio.Utils.Extensions;
using DranoRio.Utils.Network;
using DranoRio.ViewModels.Branding.Preview;
using DranoRio.ViewModels.WalkView;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.ViewModels;
using static DranoRio.Utils.Extensions.StringExtension;

// A link (the custom scheme, or an https link of the app-link or the code host) opens the scanner,
// which processes the link's query.
[assembly: MvvmCross.Navigation.MvxNavigation(typeof(DranoRio.ViewModels.Search.ScannerViewModel), @"^(dradenex://[^?]*|https://www\.(city-tours|tourguide)\.example/app/open)\?(?<query>.+)$")]

namespace DranoRio.ViewModels.Search
{
	[Tracking("/search/qr")]
	public class ScannerViewModel : BaseViewModel
	{
		public string InitMetaValue { get; private set; }

		protected IMetaService MetaService { get; }
		protected IMvxLog LogService { get; }
		protected IPreviewService PreviewService { get; }

		public ScannerViewModel(IMetaService metaService, IMvxLog logService, IPreviewService previewService)
		{
			IsNetworkRequired = true;
			MetaService = metaService;
			LogService = logService;
			PreviewService = previewService;
		}

		public void Init(string query)
		{
			// A null or empty query leaves InitMetaValue unset.
			if (!string.IsNullOrEmpty(query))
			{
				InitMetaValue = MetaService.BuildUriFromQuery(query);
			}
		}

		public MvxNotifyTask<bool> ProcessMetaTask { get; private set; }
		public IMvxAsyncCommand<string> ProcessMetaCommand => new MvxAsyncCommand<string>(async (metaValue) =>
		{
			// Any exception escaping ProcessMetaValue is captured by the notify task rather than
			// thrown here.
			ProcessMetaTask = MvxNotifyTask.Create(() => ProcessMetaValue(metaValue), onException: null);
			await RaisePropertyChanged(() => ProcessMetaTask);
		},
		(metaValue) =>
		{
			// Disabled for empty values and while an earlier scan is still running, so scans never
			// overlap.
			return !string.IsNullOrEmpty(metaValue) && (ProcessMetaTask == null || ProcessMetaTask.IsCompleted);
		});

		public virtual async Task<bool> ProcessMetaValue(string metaValue)
		{
			try
			{
				var extract = await MetaService.Extract(metaValue);
				return await ProcessMetaResult(extract);
			}

			// throw if the meta format is not supported e.g. mydradenex://branding
			catch (NotSupportedException)
			{
				NotificationService.Show(
					Localize("FormatExceptionTitle", "", nameof(ScannerViewModel)),
					Localize("FormatExceptionBody", "", nameof(ScannerViewModel)),
					Styles.Warning
				);
			}

			// throw if identifier is invalid or not found
			catch (ArgumentException argumentException)
			{
				NotificationService.Show(
					Localize("ProcessError", "", nameof(ScannerViewModel)),
					argumentException.Message
				);
			}

			// throw if currently in timeout
			catch (InvalidOperationException)
			{
				// During a timeout only a trace is logged, so repeated scans stay quiet for the
				// user.
				LogService.Trace($"The scanned metavalue {metaValue} is currently in timeout");
				return false;
			}

			// throw if no connection is present
			catch (NetworkException)
			{
				ShowNetworkWarning((int)WebErrors.NoConnection);
			}

			return false;
		}

		protected virtual async Task<bool> ProcessMetaResult(MetaResult extract)
		{
			if (extract.Type == PreviewType.BRANDING)
			{
				return await HandleBrandingMeta(extract.Parameters.Branding);
			}
			else
			{
				return await HandleGenericMeta(extract.Type, extract.Parameters);
			}
		}

		protected virtual async Task<bool> HandleBrandingMeta(Models.Entities.Account.Branding branding)
		{
			var result = await NavigationService.Navigate<BrandingPreviewViewModel, BrandingPreviewParameters, bool>(new BrandingPreviewParameters(branding));

			// The preview returns true when the branding was applied.
			if (result)
			{
				NotificationService.Show(
					Localize("BrandingChangedTitle", "", nameof(ScannerViewModel)),
					Localize("BrandingChangedBody", "", nameof(ScannerViewModel)),
					Styles.Success
				);

				// Bindings re-read every property so values that depend on branding are refreshed.
				await this.RaiseAllPropertiesChanged();

				return true;
			}

			return false;
		}

		protected virtual async Task<bool> HandleGenericMeta(PreviewType type, PreviewParameters parameters)
		{
			var startResult = await PreviewService.ShowPreview(type, parameters);

			// A default result means no walk is to be started.
			if (startResult != default)
			{
				return await NavigationService.Navigate<FragmentViewModel, WalkStartParameters>(startResult);
			}

			return false;
		}
	}
}
