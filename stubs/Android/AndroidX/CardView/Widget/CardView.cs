// Stands in for AndroidX.CardView's CardView. Nothing is drawn here.
namespace AndroidX.CardView.Widget
{
    public class CardView : Android.Widget.FrameLayout
    {
        public void SetCardBackgroundColor(int color)
        {
        }
    }
}
