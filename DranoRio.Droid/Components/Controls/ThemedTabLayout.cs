using Android.Content;
using Android.Runtime;
using Android.Util;
using Google.Android.Material.Tabs;

namespace DranoRio.Droid.Components.Controls
{
    /// <summary>
    /// The tab strip of the target selection: a list tab and a map tab, shown as icons only. Its
    /// look comes from the layout's theme.
    /// </summary>
    [Register("DranoRio.Droid.Components.Controls.ThemedTabLayout")]
    public class ThemedTabLayout : TabLayout
    {
        public ThemedTabLayout(Context context) : base(context) { }

        public ThemedTabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public ThemedTabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
}
