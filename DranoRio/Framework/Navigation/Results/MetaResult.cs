using DranoRio.Enumeration.Enums;
using DranoRio.Framework.Navigation.Parameters;

namespace DranoRio.Framework.Navigation.Results
{
    /// <summary>
    /// What a scanned or linked code resolved to, and the preview data built for it.
    /// </summary>
    public class MetaResult
    {
        public MetaResult(PreviewType type, PreviewParameters parameters)
        {
            Type = type;
            Parameters = parameters;
        }
        public PreviewType Type { get; }
        public PreviewParameters Parameters { get; }
    }
}
