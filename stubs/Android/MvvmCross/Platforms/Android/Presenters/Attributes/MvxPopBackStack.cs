// Stands in for MvvmCross's choice of what is popped from a fragment back stack before a show.
namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    public enum MvxPopBackStack
    {
        /// <summary>Nothing is popped.</summary>
        None,

        /// <summary>The fragment's own earlier entries are popped.</summary>
        Self
    }
}
