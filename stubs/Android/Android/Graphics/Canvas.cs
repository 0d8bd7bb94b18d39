// Stands in for Mono.Android's Android.Graphics.Canvas. Nothing is drawn here; as in the
// binding, its members can be overridden.
namespace Android.Graphics
{
    public class Canvas : Java.Lang.Object
    {
        public virtual void DrawRoundRect(RectF rect, float rx, float ry, Paint paint)
        {
        }
    }
}
