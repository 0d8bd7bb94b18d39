/*
 * Passes one branding to a navigation target; the value is set once in the constructor and is
 * read-only afterwards.
 */
using DranoRio.Models.Entities.Account;

namespace DranoRio.Framework.Navigation.Parameters
{
    public class BrandingPreviewParameters
    {
        public BrandingPreviewParameters(Branding branding)
        {
            Branding = branding;
        }
        public Branding Branding { get; }
    }
}
