/*
 * Shows the patient queue page, binding it to its own view model and asking that model to load the
 * queue when the page is created.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.ViewModels;
using CytaRex.Resources;
using CytaRex.Models;
using XLabs.Forms.Controls;

namespace CytaRex
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PatientQueueView : ContentPage
	{
		PatientQueueViewModel QueueVM = new PatientQueueViewModel();
        public PatientQueueView ()
		{
			InitializeComponent ();
			this.BindingContext = QueueVM;
            // The load is requested only after the binding context is set, so the page is already
            // bound to the view model it fills.
            QueueVM.GetAllPationtQueue();
        }
	}
}
