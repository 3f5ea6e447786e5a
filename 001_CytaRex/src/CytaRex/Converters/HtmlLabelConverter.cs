/*
 * Binding converter that passes string values through HtmlToText.ConvertHtml and returns any other
 * value, null included, unchanged.
 */
using System;
using System.Globalization;
using CytaRex.Helpers;
using Xamarin.Forms;

namespace CytaRex.Converters
{
    public class HtmlLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string html ? new HtmlToText().ConvertHtml(html) : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is unsupported, so a two-way binding throws here.
            throw new NotImplementedException();
        }
    }
}
