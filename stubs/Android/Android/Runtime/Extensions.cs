// Stands in for Mono.Android's Android.Runtime.Extensions: a Java object seen as another bound
// type. There are no Java peers here, so the object must already be of that type.
namespace Android.Runtime
{
    public static class Extensions
    {
        public static TResult JavaCast<TResult>(this Java.Lang.Object instance) where TResult : class
        {
            return (TResult)(object)instance;
        }
    }
}
