// Stands in for MvvmCross's saved-state bundle: string values by key.
using System.Collections.Generic;

namespace MvvmCross.ViewModels
{
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }
}
