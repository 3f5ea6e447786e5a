/*
 * Converts an int or decimal to a bool for visibility bindings: true when the number is non-zero,
 * or, when the parameter is "reverse", true when it is zero.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace CytaRex.Converters
{
    public class ZeroToHiddenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is null)
            {
                return false;
            }

            var isReverse = (string)parameter == "reverse";
            if (value is int)
            {
                return isReverse ? (int)value == 0 : (int)value != 0;
            }

            if (value is decimal)
            {
                return isReverse ? (decimal)value == decimal.Zero : (decimal)value != decimal.Zero;
            }

            // Other types, such as long or double, fall through to false; null has already
            // returned false, even with "reverse".
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
