/*
 * Code-behind for the electronic forms page: the constructor records an analytics event, loads the
 * XAML layout, then creates a view model and makes it the page's binding context.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Employee;
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Employee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ElectronicFormsView : BaseView
    {
        ElectronicFormsViewModel ElectronicFormsVM;
        public ElectronicFormsView()
        {
            // An exception from any step goes to the shared handler instead of propagating, so the
            // page can still be built, possibly without a binding context.
            try
            {
                Analytics.TrackEvent("ElectronicFormsView-View");
                InitializeComponent();
                ElectronicFormsVM = new ElectronicFormsViewModel();

                this.BindingContext = ElectronicFormsVM;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
