// Stands in for MvvmCross's Location plugin watch options.
namespace MvvmCross.Plugin.Location
{
    public class MvxLocationOptions
    {
        public MvxLocationAccuracy Accuracy { get; set; }
    }
}
