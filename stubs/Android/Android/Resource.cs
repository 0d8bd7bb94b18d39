// Stands in for Mono.Android's Android.Resource: the framework's resource ids.
namespace Android
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int Content = 0x01020002;
            public const int Home = 0x0102002c;
        }
    }
}
