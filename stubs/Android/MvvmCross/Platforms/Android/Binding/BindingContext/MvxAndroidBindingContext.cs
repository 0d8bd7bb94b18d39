// Stands in for MvvmCross's Android binding context: it holds the view's data context.
namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public class MvxAndroidBindingContext : IMvxAndroidBindingContext
    {
        public object DataContext { get; set; }
    }
}
