/*
 * Binding converter that uses a string parameter as a format pattern, so "Age: {0}" with 42 gives
 * "Age: 42", or upper-cases the value when the parameter is exactly "ToUpper". Without a string
 * parameter the value passes through, and ConvertBack returns its input unchanged.
 */
using System;
using System.Windows.Data;

namespace GuessMyAge.Helpers
{
    public class StringFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter is string)
            {
                var str = parameter as string;
                if (str == "ToUpper")
                    return value.ToString().ToUpper();
                return string.Format(str, value);
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
