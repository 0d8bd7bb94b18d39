using System.Collections.Generic;
using DranoRio.Enumeration.Enums;

namespace DranoRio.Framework.Navigation.Parameters
{
    /// <summary>
    /// Kept as JSON in the e-mail view's bundle, so the constructor's parameter names match the
    /// properties. ActionParameters holds what the mail type needs: "walk", and "localization"
    /// for feedback.
    /// </summary>
    public class MailParameters
    {
        public MailParameters(RemoteMailType type, string title, string subject, bool isBrandingInformationVisible, Dictionary<string, string> actionParameters = null)
        {
            Type = type;
            Title = title;
            Subject = subject;
            IsBrandingInformationVisible = isBrandingInformationVisible;
            ActionParameters = actionParameters;
        }
        public RemoteMailType Type { get; }
        public string Title { get; }
        public string Subject { get; }
        public bool IsBrandingInformationVisible { get; }
        public Dictionary<string, string> ActionParameters { get; }
    }
}
