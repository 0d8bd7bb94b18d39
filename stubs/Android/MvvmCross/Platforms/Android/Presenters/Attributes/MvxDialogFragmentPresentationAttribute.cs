// Stands in for MvvmCross's Android dialog presentation: the fragment is a dialog over the
// activity on top.
namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    public class MvxDialogFragmentPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public bool Cancelable { get; set; } = true;
    }
}
