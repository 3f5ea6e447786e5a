/*
 * Loads the user's e-transaction inbox through the shared employee service helper and collapses
 * whitespace in each sender name. It then raises DataIsFilled so a view can read ETransInbox; any
 * failure shows a no-transactions alert instead.
 */
using CytaRex.Localization;
using PELDADOR.Models;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CytaRex.ViewModels
{
    class ETransInboxViewModel : BaseViewModel
    {
        public delegate void FillingData();
        public event FillingData DataIsFilled;
        public List<ETransaction> ETransInbox { get; set; }

        public ETransInboxViewModel()
        {
        }
        public async void GetData()
        {
            try
            {
                IsLoading = true;
                ETransInbox = await EmployeeServiceHelper.sharedHelper().GetUserETrans();

                foreach (var item in ETransInbox)
                {
                    // Each run of whitespace becomes one space, so a name with a tab and several
                    // spaces between its parts is shown with single spaces.
                    item.SENDERNAME = Regex.Replace(item.SENDERNAME, @"\s+", " ");
                }
                IsLoading = false;
                DataIsFilled();
            }
            catch (Exception)
            {
                IsLoading = false;
                Showresponse(LocalETransInboxView.AlertNoEtrans);
            }

        }
        public async void refreshList()
        {
            IsLoading = true;
            GetData();
            IsLoading = false;
        }

    }

}
