// Stands in for MvvmCross's Location plugin error report.
namespace MvvmCross.Plugin.Location
{
    public class MvxLocationError
    {
        public MvxLocationError(MvxLocationErrorCode code)
        {
            Code = code;
        }

        public MvxLocationErrorCode Code { get; }
    }
}
