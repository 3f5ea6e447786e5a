/*
 * Turns an int bound from a map item into a Google Maps default marker tinted with the colour at
 * that index; a value that is not an int gives null.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace CytaRex.Converters
{
    public class IconConverter : IValueConverter
    {
        /// <summary>
        /// Index table for marker colours: 0 is yellow, 2 green and 6 red; an index outside 0 to 6
        /// throws IndexOutOfRangeException.
        /// </summary>
        private readonly Color[] _colors =
        {
            Color.Yellow, Color.Orange, Color.Green, Color.Azure, Color.DarkBlue, Color.Purple, Color.Red
        };

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var index = value as int?;

            if (index != null)
            {
                return BitmapDescriptorFactory.DefaultMarker(_colors[index.Value]);
            }

            return null;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
