// Stands in for Mono.Android's Java.Util.Date: the moment it was made.
namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        public System.DateTime Value { get; } = System.DateTime.Now;
    }
}
