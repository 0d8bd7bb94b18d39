// Stands in for AndroidX.Fragment's FragmentManager: the list of added fragments.
using System.Collections.Generic;

namespace AndroidX.Fragment.App
{
    public class FragmentManager : Java.Lang.Object
    {
        public IList<Fragment> Fragments { get; } = new List<Fragment>();
    }
}
