using System.Globalization;
using System.Linq;
using System.Resources;
using MvvmCross.Localization;

namespace DranoRio.Localization
{
    /// <summary>
    /// Reads texts from the app's resx resources. The resource key joins the non-empty parts of
    /// namespace, type and name with dots, so ("", "Language", "de") and ("Language", "", "de")
    /// both read "Language.de".
    /// </summary>
    public class ResxTextProvider : IMvxTextProvider
    {
        private readonly ResourceManager _resourceManager;

        public ResxTextProvider(ResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
        }

        /// <summary>
        /// A missing text falls back to its name, so the screen shows the key rather than nothing.
        /// </summary>
        public string GetText(string namespaceKey, string typeKey, string name)
        {
            var key = string.Join(".", new[] { namespaceKey, typeKey, name }.Where(part => !string.IsNullOrEmpty(part)));

            return _resourceManager.GetString(key, CultureInfo.CurrentUICulture) ?? name;
        }

        public string GetText(string namespaceKey, string typeKey, string name, params object[] formatArgs)
        {
            return string.Format(GetText(namespaceKey, typeKey, name), formatArgs);
        }
    }
}
