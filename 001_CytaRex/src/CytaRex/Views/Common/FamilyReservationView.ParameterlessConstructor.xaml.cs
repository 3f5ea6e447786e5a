/*
 * Lets the FamilyReservationView page be created without arguments, building it from its compiled
 * XAML.
 */
using CytaRex._Tools.CustomControls;
using CytaRex.ViewModels.Common;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FamilyReservationView : ContentPage
    {
        public FamilyReservationView()
        {
            // Named XAML controls stay null until this call builds them.
            InitializeComponent();
        }
    }
}
