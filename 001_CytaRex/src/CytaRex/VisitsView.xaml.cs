/*
 * Visits page with no handlers of its own. It only binds a new VisitsViewModel to its XAML.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Services;
using CytaRex.ViewModels;
using Xamarin.Forms;

namespace CytaRex
{
    public partial class VisitsView : ContentPage
    {
        VisitsViewModel VisitsVM = new VisitsViewModel();

        public VisitsView()
        {
            InitializeComponent();
            this.BindingContext = VisitsVM;
        }
    }
}
