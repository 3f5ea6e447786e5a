/*
 * Collects a main rule, a sub-rule and free text for a new request, then submits them through the
 * student services helper. The constructor loads the main-rule list; SubStatus loads the sub-rules
 * for whichever MainRuleID is currently set.
 */
using System;
using System.Collections.Generic;
using CytaRex.Localization;
using System.ComponentModel;
using PELDADOR.Helpers;
using PELDADOR.Models;

namespace CytaRex.ViewModels
{
    class RequestNewTransactionViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Set by the view before SubStatus or RequestNewTransaction is called; both read it.
        /// </summary>
        public string MainRuleID { get; set; }
        public string MainRuleindex { get; set; }
        public string SubRuleID { get; set; }
        public string Requesttext { get; set; }
        public List<Table> BasicStatusList { get; set; }
        public List<Table> SubStatusList { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        public RequestNewTransactionViewModel()
        {
            // Starts loading the main rules without awaiting; Requesttext is set to an empty
            // string right after, while that load may still be running.
            BasicStatus();
            Requesttext = "";
        }
        /// <summary>
        /// The server returns two strings: a status code and a message or reference.
        /// </summary>
        public async void RequestNewTransaction()
        {
            // This two-slot array is replaced by the awaited result, so only the reply's own
            // length matters.
            var response = new String[2];
            IsLoading = true;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            response = await PELDADOR.Helpers.StudentServicesHelper.sharedHelper().RequestNewTransaction(MainRuleID, SubRuleID, Requesttext);
            // Success means the first element is the digit 1 wrapped in double-quote characters,
            // so an unquoted "1" counts as failure.
            if (response[0] == "\"1\"")
            {

                // On success, the second element is placed between the submitted-correctly text
                // and the reminder text, separated by a newline.
                Showresponse(LocalRequestNewTransactionView.AlertSumbittedCorrectly + response[1] + "\n" + LocalRequestNewTransactionView.AlertSaveEtrans);
                IsLoading = false;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));

            }
            else
            {
                // On failure, the server's second element is shown as is.
                Showresponse(response[1]);
                IsLoading = false;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            }
        }
        public async void BasicStatus()
        {
            var response = new List<Table>();
            response = await PELDADOR.Helpers.StudentServicesHelper.sharedHelper().GetBasicStatus();
            BasicStatusList = response;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("BasicStatusList"));
        }
        /// <summary>
        /// Must run after MainRuleID changes, because the sub-rule list depends on it.
        /// </summary>
        public async void SubStatus()
        {
            var response = new List<Table>();
            response = await PELDADOR.Helpers.StudentServicesHelper.sharedHelper().GetsubStatus(MainRuleID);
            SubStatusList = response;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("SubStatusList"));
        }

    }
}
