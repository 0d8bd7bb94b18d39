/*
 * Formats a count of seconds as two-digit minutes and seconds, so 125 becomes "02:05"; hours are
 * not shown.
 */
using MvvmCross;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace DranoRio.Framework.Converters
{
    [Preserve(AllMembers = true)]
    public class AudioTimeValueConverter : MvxValueConverter<int, string>
    {
        protected override string Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            return TimeSpan.FromSeconds(value).ToString("mm\\:ss");
        }
    }
}
