// Stands in for Java's java.lang.IllegalArgumentException, as Mono.Android surfaces it.
using System;

namespace Java.Lang
{
    public class IllegalArgumentException : Exception
    {
    }
}
