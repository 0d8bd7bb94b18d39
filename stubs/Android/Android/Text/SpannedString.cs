// Stands in for Mono.Android's Android.Text.SpannedString: here it keeps only the plain text.
namespace Android.Text
{
    public class SpannedString : Java.Lang.Object, ISpanned
    {
        private readonly string _text;

        public SpannedString(string text)
        {
            _text = text;
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
