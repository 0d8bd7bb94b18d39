// Stands in for Mono.Android's Android.Content.IDialogInterface: a dialog as its listeners see it.
namespace Android.Content
{
    public interface IDialogInterface
    {
    }
}
