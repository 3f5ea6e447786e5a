/*
 * Maps a bound value to a status colour by searching its text for a code: "PR" gives green, "AB"
 * red, "LA" yellow and anything else gray; it converts one way only, as ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace CytaRex.Converters
{
    class ConvertFromStringToColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var loc = value.ToString();

            // The checks run in this order with case-sensitive Contains, so "ABPR" yields green.
            if (loc.Contains("PR")) 
            {
                return Color.Green;
            }
            else if (loc.Contains("AB"))
            {
                return Color.Red;
            }
            else if (loc.Contains("LA"))
            {
                return Color.Yellow;
            }
            else {
                return Color.Gray;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
