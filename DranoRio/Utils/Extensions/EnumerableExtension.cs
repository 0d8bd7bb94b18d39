/*
 * Runs an action on each item of a sequence, in enumeration order.
 */
using System;
using System.Collections.Generic;

namespace DranoRio.Utils.Extensions
{
    public static class EnumerableExtension
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            // A null source throws here, when enumeration begins.
            foreach (var item in source)
                action(item);
        }
    }
}
