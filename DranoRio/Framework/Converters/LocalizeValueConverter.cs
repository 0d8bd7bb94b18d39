/*
 * Localizes the bound key through the Localize string extension. The converter parameter's text is
 * passed as the containing argument, or an empty string when no parameter is given.
 */
using DranoRio.Utils.Extensions;
using MvvmCross;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace DranoRio.Framework.Converters
{
    [Preserve(AllMembers = true)]
    public class LocalizeValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter != null)
            {
                return value.Localize(containing: parameter.ToString());
            }
            return value.Localize(containing: "");
        }
    }
}
