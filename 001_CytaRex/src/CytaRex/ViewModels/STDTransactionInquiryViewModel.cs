/*
 * Looks up one student transaction by the number held in TransactionNum. It publishes the returned
 * rows, or shows a verify-the-number alert when the lookup gives null.
 */
using System;
using System.Collections.Generic;
using CytaRex.Models;
using PELDADOR.Helpers;
using PELDADOR.Models;
using System.ComponentModel;
using CytaRex.Localization;

namespace CytaRex.ViewModels
{
    class STDTransactionInquiryViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Bound to the input field; Inquiry reads it when called, so it must be set first.
        /// </summary>
        public string TransactionNum { get; set; }
        public List<PELDADOR.Models.Table> Data { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;

        public STDTransactionInquiryViewModel()
        {

        }

        /// <summary>
        /// Has no try block, so an exception from the helper escapes this async void method before
        /// loading is cleared.
        /// </summary>
        public async void Inquiry()
        {
            IsLoading = true;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            Data = await StudentServicesHelper.sharedHelper().GetSTDTransactionInquiry(TransactionNum);
            // Only null counts as not found; an empty list is published as Data.
            if (Data == null)
            {
                Showresponse(LocalTransactionInquiry.AlertVerifyTransactionNo);
                IsLoading = false;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            }
            else
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Data"));
                IsLoading = false;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            }
        }
    }
}
