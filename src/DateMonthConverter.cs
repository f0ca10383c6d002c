/*
 * Turns a bound DateTime into a display label made of the English month name, a space and the
 * year, for one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;


namespace hpUIFramework
{
    [ValueConversion(typeof(int), typeof(String))]
    public class DateMonthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String month = "";
            
            // The value must be a boxed DateTime; anything else makes this cast throw.
            var date = (DateTime) value;
            
            switch (date.Month)
            {
                case 1:
                    month = "January " ;
                    break;
                case 2:
                    month = "February ";
                    break;
                case 3:
                    month = "March " ;
                    break;
                case 4:
                    month = "April " ;
                    break;
                case 5:
                    month = "May " ;
                    break;
                case 6:
                    month = "June " ;
                    break;
                case 7:
                    month = "July " ;
                    break;
                case 8:
                    month = "August " ;
                    break;
                case 9:
                    month = "September " ;
                    break;
                case 10:
                    month = "October " ;
                    break;
                case 11:
                    month = "November " ;
                    break;
                // Month is always 1 to 12, so the default branch only ever handles 12.
                default:
                    month = "December " ;
                    break;
            }

            // Each name already ends in a space, so a date in month 2 of year 2015 yields
            // "February 2015".
            return month + date.Year.ToString();
        }

        /// <summary>
        /// Returns null, so this converter gives no value back to the source.
        /// </summary>
        public object ConvertBack(object value, Type typeTarget, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
