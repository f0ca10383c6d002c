/*
 * Converts a value, minimum and maximum, taken from the first three bound values, into the value's
 * fraction of the range.
 */
using System;
using System.Windows.Data;

namespace hpUIFramework
{
    public class FillSliderValueToGradientStopConverter : IMultiValueConverter
    {
        public Object Convert(Object[] values, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Any null input returns null instead of a number.
            if (values[0] == null || values[1] == null || values[2] == null) return null;
            double val = 0, minv = 0, maxv = 0;

            try
            {
                // Unboxing needs boxed doubles; any other type throws, and the catch returns 0.
                val = (double)values[0];
                minv = (double)values[1];
                maxv = (double)values[2];
            }
            catch (Exception)
            {
                return 0d;
            }
            // An empty range has no fraction and yields 0, meaning no fill.
            if (maxv == minv) return 0d;
            // Example: value 30 in the range 0 to 120 gives 30 / 120 = 0.25.
            return (val - minv) / (maxv - minv);
        }

        public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion back is not supported and returns null.
            return null;
        }
    }
}
