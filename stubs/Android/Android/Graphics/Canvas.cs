// Stands in for Mono.Android's Android.Graphics.Canvas. Nothing is drawn here.
namespace Android.Graphics
{
    public class Canvas : Java.Lang.Object
    {
        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint)
        {
        }
    }
}
