/*
 * Three kinds of remote mail, each given a display name through a Description attribute.
 */
using System.ComponentModel;

namespace DranoRio.Enumeration.Enums {

    public enum RemoteMailType {
        [Description("Feedback")]
        FEEDBACK,
        [Description("Support")]
        SUPPORT,
        [Description("Report")]
        REPORT
    }
}
