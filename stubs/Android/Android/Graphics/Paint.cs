// Stands in for Mono.Android's Android.Graphics.Paint: how a shape is drawn.
namespace Android.Graphics
{
    public class Paint : Java.Lang.Object
    {
        public Paint(PaintFlags flags)
        {
            Flags = flags;
        }

        public PaintFlags Flags { get; }

        public Xfermode Xfermode { get; private set; }

        public Xfermode SetXfermode(Xfermode xfermode)
        {
            Xfermode = xfermode;
            return xfermode;
        }
    }
}
