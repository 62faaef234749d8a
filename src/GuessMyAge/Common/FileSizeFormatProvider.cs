using System;

namespace GuessMyAge.Common
{
    /// <summary>
    /// Formats the value of a filesize using Kb, Mb or Gb 
    /// examples:
    //    file.Length.ToString("fs");                 // 9.77 Kb
    //    file.Length.ToString("fs0");                // 10 Kb
    //    file.Length.ToString("fs1");                // 9.8 Kb
    //    string.Format("{0:fs3}", file.Length);      // 9.765 Kb
    /// </summary>
    public class FileSizeFormatProvider : IFormatProvider, ICustomFormatter
    {
        const string fileSizeFormat = "fs";
        const decimal OneKiloByte = 1024;
        const decimal OneMegaByte = OneKiloByte * 1024;
        const decimal OneGigaByte = OneMegaByte * 1024;

        /// <summary>
        /// Returns the format type a ICustomFormatter class.
        /// </summary>
        /// <param name="formatType"></param>
        /// <returns></returns>
        public object GetFormat(Type formatType)
        {
            // Returning this for ICustomFormatter is what makes String.Format route values through
            // Format.
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        /// <summary>
        /// Returns the value as string.
        /// </summary>
        /// <param name="format">The format to use</param>
        /// <param name="arg">The argument to format.</param>
        /// <param name="formatProvider">The format provider to use.</param>
        /// <returns></returns>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (format == null || !format.StartsWith(fileSizeFormat))
            {
                return defaultFormat(format, arg, formatProvider);
            }

            // Numeric strings are left as text and never converted.
            if (arg is string)
            {
                return defaultFormat(format, arg, formatProvider);
            }

            decimal size;

            try
            {
                // A null arg converts to 0 and prints "0.00 B". Only InvalidCastException falls
                // back to default formatting. An OverflowException, such as from a double beyond
                // decimal range, propagates.
                size = Convert.ToDecimal(arg);
            }
            catch (InvalidCastException)
            {
                return defaultFormat(format, arg, formatProvider);
            }

            string suffix;
            // The comparisons are strict, so exactly 1024 stays in bytes as "1,024.00 B". 10000
            // with "fs" gives 9.765625 and prints "9.77Kb".
            if (size > OneGigaByte)
            {
                size /= OneGigaByte;
                suffix = "Gb";
            }
            else if (size > OneMegaByte)
            {
                size /= OneMegaByte;
                suffix = "Mb";
            }
            else if (size > OneKiloByte)
            {
                size /= OneKiloByte;
                suffix = "Kb";
            }
            else
            {
                suffix = " B";
            }

            // "fs3" yields precision "3", and plain "fs" defaults to 2. Separators follow the
            // current culture through N.
            string precision = format.Substring(fileSizeFormat.Length);
            if (String.IsNullOrEmpty(precision)) precision = "2";
            return String.Format("{0:N" + precision + "}{1}", size, suffix);
        }

        private static string defaultFormat(string format, object arg, IFormatProvider formatProvider)
        {
            var formattable = arg as IFormattable;
            return formattable != null ? formattable.ToString(format, formatProvider) : arg.ToString();
        }
    }
}
