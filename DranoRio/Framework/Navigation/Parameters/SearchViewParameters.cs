using System;

namespace DranoRio.Framework.Navigation.Parameters
{
    /// <summary>
    /// The list page to open first and the search term, which only Explore receives.
    /// </summary>
    public class SearchViewParameters
    {
        public SearchViewParameters(Type viewModelType, string term = null)
        {
            ViewModelType = viewModelType;
            Term = term;
        }
        public Type ViewModelType { get; }
        public string Term { get; }
    }
}
