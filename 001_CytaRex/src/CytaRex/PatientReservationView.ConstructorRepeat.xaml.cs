/*
 * Partial page class whose constructor only builds the compiled XAML layout and sets no binding
 * context.
 */
using CytaRex.ViewModels.NewServices;
using System.ComponentModel.Design.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientReservationView : ContentPage
    {
    
        public PatientReservationView ()
        {
            InitializeComponent ();
        }
    }
}
