/*
 * Builds the template that turns each bound item into a Google Maps pin, binding its label,
 * address, visibility, position and a converted icon.
 */
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using CytaRex.Helpers;
using CytaRex.ViewModels.Public;

namespace CytaRex.Views.Public
{
    public partial class PELDADORMapView : BaseView
    {
        private DataTemplate CreatePinTemplate()
        {
            return new DataTemplate(() =>
            {
                var pin = new Pin();
                pin.SetBinding(Pin.AddressProperty, "Description");
                // The converter is looked up each time the template creates a pin; if none is
                // found, IconNumber is bound without conversion.
                pin.SetBinding(Pin.IconProperty, new Binding("IconNumber", converter: FindIconConverter()));
                pin.SetBinding(Pin.IsVisibleProperty, "Isvisible");
                pin.SetBinding(Pin.LabelProperty, "Address");
                pin.SetBinding(Pin.PositionProperty, "Position");
                return pin;
            });
        }

        private IValueConverter FindIconConverter()
        {
            object value;
            // Page resources take priority over application ones; an entry under this key that is
            // not a converter returns null without checking the application resources.
            if (Resources != null && Resources.TryGetValue("iconConverter", out value))
                return value as IValueConverter;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue("iconConverter", out value))
                return value as IValueConverter;
            return null;
        }
    }
}
