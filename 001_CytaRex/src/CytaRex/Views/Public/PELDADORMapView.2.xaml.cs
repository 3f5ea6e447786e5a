using CytaRex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
namespace CytaRex.Views.Public
{
    public partial class PELDADORMapView : BaseView
    {
	}
}
