/*
 * Holds a single animation flag, defaulting to true, which only the constructor sets.
 */
namespace DranoRio.Framework.Interactions
{
    public class LaunchInteraction
    {
        public bool IsAnimationEnabled
        {
            get;
            private set;
        }

        public LaunchInteraction(bool isAnimationEnabled = true)
        {
            IsAnimationEnabled = isAnimationEnabled;
        }
    }
}
