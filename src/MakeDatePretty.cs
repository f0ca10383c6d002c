/*
 * Formats a bound DateTime as a short date string using the current thread culture's short date
 * pattern, for one-way display.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace hpUIFramework
{
    [ValueConversion(typeof(DateTime), typeof(String))]
    public class MakeDatePretty : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((DateTime)value).ToShortDateString();
        }

        public object ConvertBack(object value, Type typeTarget, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
