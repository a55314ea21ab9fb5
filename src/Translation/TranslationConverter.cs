using System;
using System.Globalization;
using System.Windows.Data;

namespace MovieMaker.Translation
{
    /// <summary>
    /// Shows a text through the language file: a key it holds is translated, any other text stays as it is.
    /// </summary>
    public class TranslationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string key ? TranslationViewModel.GetText(key) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
