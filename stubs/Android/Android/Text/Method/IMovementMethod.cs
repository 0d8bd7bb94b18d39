// Stands in for Mono.Android's Android.Text.Method.IMovementMethod: how a text view handles taps
// and keys in its text.
namespace Android.Text.Method
{
    public interface IMovementMethod
    {
    }
}
