/*
 * Binds a string as true when it is null or has no characters; whitespace-only text such as " "
 * gives false.
 */
using MvvmCross;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace DranoRio.Framework.Converters
{
    [Preserve(AllMembers = true)]
    public class IsEmptyValueConverter : MvxValueConverter<string, bool>
    {
        protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
