/*
 * Page with no handlers of its own. It binds an STDFinanceTransactionsViewModel and sets a
 * localized title, leaving display to the view model and its XAML bindings.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization;
using CytaRex.Models;
using CytaRex.Services;
using CytaRex.ViewModels;
using Xamarin.Forms;

namespace CytaRex
{
    public partial class STDFinanceTransactionsView : ContentPage
    {
        STDFinanceTransactionsViewModel vm = new STDFinanceTransactionsViewModel();
        public STDFinanceTransactionsView()
        {
            InitializeComponent();
			BindingContext = vm;
            Title = LocalSTDFinanceTransactionsView.LBLFinanceTrans;
        }
    }
}
