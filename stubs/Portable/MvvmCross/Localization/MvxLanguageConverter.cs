// Stands in for MvvmCross's "Language" converter: the bound language binder gives the text whose
// key is the converter parameter.
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace MvvmCross.Localization
{
    public class MvxLanguageConverter : MvxValueConverter<IMvxLanguageBinder, string>
    {
        protected override string Convert(IMvxLanguageBinder value, Type targetType, object parameter, CultureInfo culture)
            => value?.GetText(parameter as string);
    }
}
