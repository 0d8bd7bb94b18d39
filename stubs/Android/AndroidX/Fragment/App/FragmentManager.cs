// Stands in for AndroidX.Fragment's FragmentManager: the list of added fragments.
using System.Collections.Generic;
using System.Linq;

namespace AndroidX.Fragment.App
{
    public class FragmentManager : Java.Lang.Object
    {
        public IList<Fragment> Fragments { get; } = new List<Fragment>();

        /// <summary>
        /// Null when no added fragment has the id: fragments declared in a layout are not made
        /// here, as layouts are not inflated.
        /// </summary>
        public Fragment FindFragmentById(int id)
        {
            return Fragments.FirstOrDefault(f => f.Id == id);
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }

        /// <summary>
        /// Transactions here are only committed at once, so none is ever pending.
        /// </summary>
        public bool ExecutePendingTransactions()
        {
            return false;
        }
    }
}
