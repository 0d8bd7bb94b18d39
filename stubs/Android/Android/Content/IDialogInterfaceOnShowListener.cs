// Stands in for Mono.Android's Android.Content.IDialogInterfaceOnShowListener.
namespace Android.Content
{
    public interface IDialogInterfaceOnShowListener
    {
        void OnShow(IDialogInterface dialog);
    }
}
