/*
 * Builds this page's view model, binds the page to it and logs an analytics event on construction,
 * then asks the view model to load transactions each time the page appears; errors from either
 * step go to the shared exception handler.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Employee;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Employee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ETransactionsView : BaseView
    {
        /// <summary>
        /// Stays null if InitializeComponent throws, so the call in OnAppearing then fails into the
        /// handler.
        /// </summary>
        ETransactionViewModel ElectronicTransactionVM;

        public ETransactionsView()
        {
            try
            {
                InitializeComponent();
                ElectronicTransactionVM = new ETransactionViewModel();
                // XAML bindings on this page resolve against this view model.
                BindingContext = ElectronicTransactionVM;

                Analytics.TrackEvent("ETransactionsView-View");
            }
            catch (System.Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }


        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                ElectronicTransactionVM.GetTrans();
            }
            catch (System.Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
