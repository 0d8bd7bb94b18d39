using System.Threading.Tasks;
using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Messages;
using DranoRio.Framework.Navigation.Parameters;
using DranoRio.Framework.Navigation.Results;
using DranoRio.Services.Interfaces;
using DranoRio.ViewModels.Search;
using MvvmCross.Logging;
using MvvmCross.Plugin.Messenger;

namespace DranoRio.ViewModels.Branding.Search
{
    /// <summary>
    /// Scan tab of the branding selection. Instead of previewing, a scanned code hands its
    /// branding to BrandingViewModel; a walk or station code also hands on its extract, so the
    /// walk opens once the selection closes.
    /// </summary>
    public class BrandingScanViewModel : ScannerViewModel
    {
        protected IMvxMessenger Messenger { get; }

        public BrandingScanViewModel(IMvxMessenger messenger, IMetaService metaService, IMvxLog logService, IPreviewService previewService)
            : base(metaService, logService, previewService)
        {
            Messenger = messenger;
        }

        protected override Task<bool> HandleBrandingMeta(Models.Entities.Account.Branding branding)
        {
            Messenger.Publish(new ApplyBrandingMessage(this, branding));
            return Task.FromResult(true);
        }

        /// <summary>
        /// A code of another branding brings that branding; otherwise the current one is applied,
        /// which on a first launch stores the default.
        /// </summary>
        protected override Task<bool> HandleGenericMeta(PreviewType type, PreviewParameters parameters)
        {
            var extract = new MetaResult(type, parameters);

            Messenger.Publish(parameters.HasBrandingConflict
                ? new ApplyBrandingMessage(this, parameters.Branding, false, extract)
                : new ApplyBrandingMessage(this, BrandingService.Current, BrandingService.HasStoredBranding, extract));

            return Task.FromResult(true);
        }
    }
}
