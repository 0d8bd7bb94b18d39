// Stands in for Mono.Android's Java.Text.SimpleDateFormat, for the patterns that read the same in
// .NET (such as "yyyyMMdd_HHmmss").
using System.Globalization;

namespace Java.Text
{
    public class SimpleDateFormat : Java.Lang.Object
    {
        private readonly string _pattern;

        public SimpleDateFormat(string pattern)
        {
            _pattern = pattern;
        }

        public string Format(Java.Util.Date date)
        {
            return date.Value.ToString(_pattern, CultureInfo.InvariantCulture);
        }
    }
}
