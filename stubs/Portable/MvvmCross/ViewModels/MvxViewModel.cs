// Stands in for MvvmCross's view-model base: every lifecycle step is an overridable no-op.
using System.Threading.Tasks;

namespace MvvmCross.ViewModels
{
    public abstract class MvxViewModel : MvxNotifyPropertyChanged, IMvxViewModel
    {
        public virtual void Prepare()
        {
        }

        public virtual Task Initialize() => Task.CompletedTask;

        public virtual void ViewCreated()
        {
        }

        public virtual void ViewAppearing()
        {
        }

        public virtual void ViewAppeared()
        {
        }

        public virtual void ViewDisappearing()
        {
        }

        public virtual void ViewDisappeared()
        {
        }

        public virtual void ViewDestroy(bool viewFinishing = true)
        {
        }

        public void SaveState(IMvxBundle state) => SaveStateToBundle(state);

        public void ReloadState(IMvxBundle state) => ReloadFromBundle(state);

        protected virtual void SaveStateToBundle(IMvxBundle bundle)
        {
        }

        protected virtual void ReloadFromBundle(IMvxBundle state)
        {
        }
    }
}
