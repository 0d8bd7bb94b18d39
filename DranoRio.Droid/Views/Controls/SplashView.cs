using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace DranoRio.Droid.Views.Controls
{
    /// <summary>
    /// The splash overlay (id launcher) of the start screen. StartView shows it while a launch
    /// runs and removes it once the launch is done.
    /// </summary>
    [Register("DranoRio.Droid.Views.Controls.SplashView")]
    public class SplashView : FrameLayout
    {
        public SplashView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public bool IsVisible => Visibility == ViewStates.Visible;

        /// <summary>
        /// The splash's own animation, used where the circular reveal is not available: it fades
        /// out in front of the main layout and then leaves the layout.
        /// </summary>
        public void Splash()
        {
            Animate().Alpha(0).SetDuration(750).WithEndAction(() => Visibility = ViewStates.Gone);
        }
    }
}
