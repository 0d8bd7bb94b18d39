// Stands in for MvvmCross's URL route: a URL matching the pattern opens the view model, and the
// pattern's named groups are handed to the view model's Init method by parameter name.
using System;

namespace MvvmCross.Navigation
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class MvxNavigationAttribute : Attribute
    {
        public MvxNavigationAttribute(Type viewModelOrFacade, string urlRegex)
        {
            ViewModelOrFacade = viewModelOrFacade;
            UrlRegex = urlRegex;
        }

        public Type ViewModelOrFacade { get; }

        public string UrlRegex { get; }
    }
}
