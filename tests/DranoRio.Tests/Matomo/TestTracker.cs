using FenbeFen.Plugin.Matomo;

namespace DranoRio.Tests.Matomo
{
    /// <summary>BaseTracker with a fixed user agent, as the Matomo plugin's Analytics gives the device's.</summary>
    public class TestTracker : BaseTracker
    {
        protected override string UserAgent => "TestAgent/1.0 (Linux)";
    }
}
