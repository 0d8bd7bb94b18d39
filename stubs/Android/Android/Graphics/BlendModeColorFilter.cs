// Stands in for Mono.Android's Android.Graphics.BlendModeColorFilter.
namespace Android.Graphics
{
    public class BlendModeColorFilter : ColorFilter
    {
        public BlendModeColorFilter(Color color, BlendMode mode)
        {
        }
    }
}
