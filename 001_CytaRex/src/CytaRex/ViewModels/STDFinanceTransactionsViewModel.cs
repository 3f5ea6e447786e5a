/*
 * Loads the student's finance transactions when the view model is created. It turns the returned
 * array into a list for binding, or sets a no-results message when nothing comes back. Exceptions
 * are passed to the shared exception handler.
 */
using System;
using System.Collections.Generic;
using CytaRex.Models;
using PELDADOR.Helpers;
using System.ComponentModel;
using HtmlAgilityPack;
using PELDADOR.Models;
using System.Linq;
using CytaRex.Localization;

namespace CytaRex.ViewModels
{
    public class STDFinanceTransactionsViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public List<NewDataSetTable> FinanceTransactions { get; set; }
        /// <summary>
        /// The raw array from the helper; FinanceTransactions is a list copy made from it.
        /// </summary>
        public NewDataSetTable[] responseArry { get; set; }
        //To fire alert
        public delegate void FireAlert(String title, String alert);
        public event FireAlert fireAlert;
        public event PropertyChangedEventHandler PropertyChanged;
        public string errorText { get; set; }
        public bool IsEmpty = false;

        public STDFinanceTransactionsViewModel()
        {
            // Starts the fetch without awaiting it; results arrive later through property-change
            // events.
            getFinanceTransactions();
        }

        public async void getFinanceTransactions()
        {
           

            try
            {
            IsLoading = true;
            responseArry = await StudentServicesHelper.sharedHelper().GetFinanceTransactions();
            // Loading is cleared as soon as the fetch returns, before checking the result, so the
            // no-results message is shown after the spinner has already stopped.
            IsLoading = false;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));

            // Only a null reply counts as empty; an empty array still produces an empty list
            // rather than the message.
            if (responseArry != null)
            {
                FinanceTransactions = responseArry.ToList();
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("FinanceTransactions"));
            }
            else
            {
                errorText = Messages1.LBLNoRes;
                IsEmpty = true;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("errorText"));
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsEmpty"));

            }
            }
            catch (Exception ex)
            {
                // Failures go to the shared handler, then loading is cleared; errorText and
                // IsEmpty stay as they were.
                CytaRex.Services.Common.ExceptionHandler.ExcCatch(ex);
                IsLoading = false;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            }
         
        }
    }
}
