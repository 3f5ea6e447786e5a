/*
 * Shows one electronic transaction's details: the constructor logs an analytics event, builds the
 * XAML layout, then binds a view model built from the given transaction.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;
using CytaRex.Models.Employee;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Employee;

namespace CytaRex.Views.Employee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ETransactionDetailsView : BaseView
    {
        ETransactionDetailsViewModel vm;
        public ETransactionDetailsView(ElectronicTransactionsModel ETransaction)
        {
            try
            {
                Analytics.TrackEvent("ETransactionDetailsView-View");
                InitializeComponent();
                vm = new ETransactionDetailsViewModel(ETransaction);
                BindingContext = vm;
            }
            catch (Exception ex)
            {
                // The exception is handled here rather than rethrown, so the page is still
                // created, possibly without a binding context.
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
