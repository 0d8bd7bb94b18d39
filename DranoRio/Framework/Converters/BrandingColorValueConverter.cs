/*
 * Resolves the current branding from IBrandingService through the MvvmCross container and reads,
 * by reflection, the property named by the bound string.
 */
using DranoRio.Services.Interfaces.Remote;
using MvvmCross;
using MvvmCross.Converters;
using System;
using System.Drawing;
using System.Globalization;

namespace DranoRio.Framework.Converters
{
    [Preserve(AllMembers = true)]
    public class BrandingColorValueConverter : MvxValueConverter<string, Color>
    {
        protected override Color Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            var branding = Mvx.IoCProvider.Resolve<IBrandingService>().Current;

            // The bound string must exactly match, case included, a public property of the
            // branding object whose value is a Color.
            return (Color)branding.GetType().GetProperty(value).GetValue(branding);
        }
    }
}
