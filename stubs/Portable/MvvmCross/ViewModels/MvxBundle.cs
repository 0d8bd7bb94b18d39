// Stands in for MvvmCross's saved-state bundle.
using System.Collections.Generic;

namespace MvvmCross.ViewModels
{
    public class MvxBundle : IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data = null)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; }
    }
}
