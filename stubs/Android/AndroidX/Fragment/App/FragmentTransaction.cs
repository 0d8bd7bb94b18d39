// Stands in for AndroidX.Fragment's FragmentTransaction: the changes are kept and made on commit.
// A fragment added to a container takes the container's id.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AndroidX.Fragment.App
{
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly List<Action> _changes = new List<Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            _changes.Add(() =>
            {
                foreach (var old in _manager.Fragments.Where(f => f.Id == containerViewId).ToList())
                {
                    _manager.Fragments.Remove(old);
                }
                fragment.Id = containerViewId;
                _manager.Fragments.Add(fragment);
            });
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            _changes.Add(() => _manager.Fragments.Remove(fragment));
            return this;
        }

        public void CommitNow()
        {
            _changes.ForEach(change => change());
            // AndroidX throws on a second commit of one transaction; here the list is emptied, and
            // the transaction can be used again.
            _changes.Clear();
        }

        public void CommitNowAllowingStateLoss()
        {
            CommitNow();
        }
    }
}
