/*
 * Negates a bound boolean, so a true source value binds as false and a false one as true.
 */
using MvvmCross;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace DranoRio.Framework.Converters
{
    [Preserve(AllMembers = true)]
    public class InverseValueConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
    }
}
