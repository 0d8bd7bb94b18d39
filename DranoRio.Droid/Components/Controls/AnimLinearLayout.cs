/*
 * Fades a LinearLayout with 200 ms alpha animations that keep their final value: one property dims
 * it to 0.4 while clicks are off, and another fades it out and then removes it from layout. A
 * layout declared not visible starts at alpha 0.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace DranoRio.Droid.Components.Controls
{
    [Register("DranoRio.Droid.Components.Controls.AnimLinearLayout")]
    public class AnimLinearLayout : LinearLayout
    {
        private bool _alphaHidden = false;

        public AnimLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public AnimLinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        void Initialize()
        {
            // Taken from the inflated attributes, so a layout declared gone or invisible counts as
            // hidden.
            _alphaHidden = Visibility != ViewStates.Visible;

            if ((Visibility == ViewStates.Gone || Visibility == ViewStates.Invisible))
                Alpha = 0;
        }

        public bool IsUserInteractionEnabled
        {
            get { return Clickable; }
            set
            {
                Clickable = value;

                // FillAfter keeps the 0.4 or 1 drawn after the animation ends.
                var anim = new AlphaAnimation(Alpha, value ? 1f : 0.4f)
                {
                    Duration = 200,
                    FillAfter = true
                };

                StartAnimation(anim);
            }
        }

        public bool AnimateAlphaHidden
        {
            get { return _alphaHidden; }
            set
            {
                _alphaHidden = value;
                // Shown even when hiding, so the fade-out can be seen before the view goes away.
                Visibility = ViewStates.Visible;

                var anim = new AlphaAnimation(Alpha, value ? 0 : 1)
                {
                    Duration = 200,
                    FillAfter = true
                };
                // The fade starts from the view's alpha, 0 for a layout declared hidden; as the fade
                // is drawn times the view's alpha, that is 1 from now on.
                Alpha = 1;

                anim.AnimationEnd += (sender, e) =>
                {
                    // Reads the field when the fade ends, not the value captured here, so a later
                    // set to false leaves the view shown.
                    if (_alphaHidden)
                        Visibility = ViewStates.Gone;
                };

                StartAnimation(anim);
            }
        }
    }
}
