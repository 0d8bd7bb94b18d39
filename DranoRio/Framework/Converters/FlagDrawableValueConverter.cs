/*
 * Builds a drawable resource name by lowercasing the bound code and prefixing "flag_", so "DE"
 * becomes "flag_de".
 */
using MvvmCross;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace DranoRio.Framework.Converters
{   
    [Preserve(AllMembers = true)]
    public class FlagDrawableValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            return $"flag_{value.ToLower()}";
        }
    }
}
