// Stands in for Mono.Android's Android.Graphics.Bitmap: the undecoded image bytes.
namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        public Bitmap(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; }
    }
}
