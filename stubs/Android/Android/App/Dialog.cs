// Stands in for Mono.Android's Android.App.Dialog: a dialog window. Showing it tells its show
// listener.
using Android.Content;
using Android.Views;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private readonly ViewGroup _content = new ViewGroup();
        private IDialogInterfaceOnShowListener _onShowListener;

        public T FindViewById<T>(int id) where T : View
        {
            return _content.FindViewById<T>(id);
        }

        public void SetOnShowListener(IDialogInterfaceOnShowListener listener)
        {
            _onShowListener = listener;
        }

        public virtual void Show()
        {
            _onShowListener?.OnShow(this);
        }
    }
}
