/*
 * Binding converter that shows an element for true and collapses it for false, or the opposite
 * when the parameter reads "reverse". The value must be a bool, or the cast throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace GuessMyAge.Helpers
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool reverse = false;
            if (parameter != null)
            {
                // ToLower makes the match case-insensitive, so "Reverse" also flips the mapping;
                // any other parameter keeps the normal mapping.
                reverse = parameter.ToString().ToLower() == "reverse";
            }
            if (reverse)
            {
                return ((bool)value ? Visibility.Collapsed : Visibility.Visible);
            }

            return ((bool)value ? Visibility.Visible : Visibility.Collapsed);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
