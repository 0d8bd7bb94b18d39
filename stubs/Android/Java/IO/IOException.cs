// Stands in for Mono.Android's Java.IO.IOException.
namespace Java.IO
{
    public class IOException : System.Exception
    {
    }
}
