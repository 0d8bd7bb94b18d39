/*
 * Formats a byte count with the largest unit that keeps it under 1024, stepping by 1024 and
 * truncating to two decimals at each step.
 */
using MvvmCross;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace DranoRio.Framework.Converters
{
    [Preserve(AllMembers = true)]
    public class SizeValueConverter : MvxValueConverter<long, string>
    {
        protected override string Convert(long value, Type targetType, object parameter, CultureInfo culture)
        {
            double len = value;
            string[] sizes = { "{0} bytes", "{0} KB", "{0} MB", "{0} GB", "{0} TB", "{0} PB", "{0} EB" };
            int order = 0;
            // The loop stops at EB. Zero and negative counts stay in bytes.
            while (len >= 1024 && order < sizes.Length - 1)
            {
                order++;
                len = len / 1024;
                // Truncation rather than rounding applies at each step: 1500 becomes 1.46484375,
                // then 146, then 1.46 KB. 1572864 becomes 1536 KB, then 1.5 MB.
                len = (long)(len * 100) / 100.0;
            }

            return string.Format(sizes[order], len);
        }
    }
}
