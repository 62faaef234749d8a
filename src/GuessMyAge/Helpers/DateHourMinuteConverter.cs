using System;
using System.Windows.Data;

namespace GuessMyAge.Helpers
{
    /// <summary>
    /// Shows the date with its hour and minute, using the general short format.
    /// </summary>
    public class DateHourMinuteConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var date = (DateTime)value;
            // Throws if value is not a DateTime, including null.
            return string.Format("{0:g}", date);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
