// Stands in for AndroidX.Fragment's DialogFragment.
namespace AndroidX.Fragment.App
{
    public class DialogFragment : Fragment
    {
    }
}
