// Stands in for MvvmCross's default item template selector of recycler views.
namespace MvvmCross.DroidX.RecyclerView.ItemTemplates
{
    public class MvxDefaultTemplateSelector
    {
    }
}
