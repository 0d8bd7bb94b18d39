/*
 * Binds an IMvxCommand to the keyboard's Done action on an EditText. The constructor subscribes to
 * EditorAction. When the action is Done, the stored command runs with no parameter, then the soft
 * keyboard is hidden through the current top activity and the field loses focus. SetValueImpl only
 * stores the command, and Dispose removes the handler.
 */
using Android.Content;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.Target;
using System;

namespace DranoRio.Droid.Bindings.Target.EditText
{
    public class ActionDoneTargetBinding : MvxAndroidTargetBinding
    {
        IMvxCommand _command;

        public ActionDoneTargetBinding(Android.Widget.EditText target) : base(target)
        {
            target.EditorAction += TargetEditorAction;
        }

        void TargetEditorAction(object sender, Android.Widget.TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
            {
                if (!(Target is Android.Widget.EditText editText))
                    return;

                // With no command bound, nothing is executed, but the keyboard is still hidden and
                // focus is still cleared.
                _command?.Execute();

                // The keyboard is dismissed through the top activity's input method service. If no
                // activity is current, the keyboard and the focus stay as they are.
                var currentActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                if (currentActivity != null)
                {
                    InputMethodManager inputMethodManager = (InputMethodManager)currentActivity.GetSystemService(Context.InputMethodService);
                    inputMethodManager.HideSoftInputFromWindow(editText.WindowToken, 0);
                    editText.ClearFocus();
                }
            }
        }

        public override Type TargetType => typeof(IMvxCommand);

        protected override void SetValueImpl(object target, object value)
        {
            if (!(target is Android.Widget.EditText))
                return;

            // The cast throws if the bound value is not an IMvxCommand. A null value clears the
            // stored command.
            _command = ((IMvxCommand) value);
        }

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                if (Target is Android.Widget.EditText editText)
                    editText.EditorAction -= TargetEditorAction;
            }

            base.Dispose(isDisposing);
        }
    }
}
