// Stands in for Mono.Android's Android.Text.ISpanned: text with markup.
namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }
}
