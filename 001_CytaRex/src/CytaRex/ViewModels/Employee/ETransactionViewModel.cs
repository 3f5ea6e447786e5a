/*
 * Loads incoming and outgoing electronic transactions once, when the view model is built, and
 * exposes one of the two lists through bindingList depending on the tab the view selects. Tapping
 * a transaction pushes its details page. The view learns of a successful load through dataLoaded
 * and of a failed one through fireAlert with a network-error message. GetTrans is a separate
 * loader that fills Transactions.
 */
using CytaRex.Models.Employee;
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using CytaRex.Views.Employee;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Windows.Input;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Employee
{
    class ETransactionViewModel : BaseViewModel
    {

        List<ElectronicTransactionsModel> _Transactions;
        ElectronicTransactionsModel _SelectedTransaction;
        public List<ElectronicTransactionsModel> Transactions
        {
            get
            {
                return _Transactions;
            }
            set
            {
                _Transactions = value;
                OnPropertyChanged(nameof(Transactions));
            }
        }

        public ElectronicTransactionsModel SelectedTransaction
        {
            get
            {
                return _SelectedTransaction;
            }
            set
            {
                _SelectedTransaction = value;
                OnPropertyChanged(nameof(SelectedTransaction));
            }
        }

        public ICommand SelectedTransactionCommand { get; set; }

        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;
        public event Action dataLoaded;

        /// <summary>
        /// transIn and transOut both stay in memory, so switching tabs needs no new service call.
        /// bindingList is whichever of the two the view shows.
        /// </summary>
        List<ElectronicTransactionsModel> transIn, transOut, _bindingList;
        public List<ElectronicTransactionsModel> bindingList
        {
            get { return _bindingList; }
            set { _bindingList = value; OnPropertyChanged(nameof(bindingList)); }
        }

        public ETransactionViewModel()
        {
            try
            {
                SelectedTransactionCommand = new Command(Navigation);
                // GetTransInOut is async void and returns at its first await. The constructor
                // therefore finishes before any data arrives, and its catch sees only errors
                // raised before that point.
                GetTransInOut();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }


        public async void Navigation()
        {
            try
            {
                if (SelectedTransaction == null)
                    return;

                await Shell.Current.Navigation.PushAsync(new ETransactionDetailsView(SelectedTransaction));

                // Clearing the selection after the push lets the same row be tapped again.
                SelectedTransaction = null;


            }
            catch (Exception ex)
            {

                ExceptionHandler.ExcCatch(ex);

            }
        }


        async void GetTransInOut()
        {
            try
            {
                IsLoading = true;
                // The two lists load in sequence. If the outgoing call fails, transIn is already
                // set but bindingList stays unchanged and the alert fires.
                transIn = await EmployeeServ.sharedHelper().GetTransactionIn();
                transOut = await EmployeeServ.sharedHelper().GetTransactionOut();
                bindingList = transIn;
                IsLoading = false;
                // dataLoaded fires only after both lists have loaded and the incoming list is
                // bound.
                dataLoaded?.Invoke();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                IsLoading = false;
                fireAlert?.Invoke("", Localization.Messages.NetworkError);
            }
        }

        /// <summary>
        /// Called before loading ends, either tab method sets bindingList to null.
        /// </summary>
        public void selectTransInTab()
        {
            bindingList = transIn;
        }

        public void selectTransOutTab()
        {
            bindingList = transOut;
        }

        public async void GetTrans()
        {
            List<ElectronicTransactionsModel> trans = new List<ElectronicTransactionsModel>();
            try
            {
                IsLoading = true;

                trans = await EmployeeServ.sharedHelper().GetUserETrans();

                // A null result leaves Transactions as it was.
                if (trans != null)
                {
                    foreach (var item in trans)
                    {
                        // Collapses whitespace runs in sender names without trimming the ends, for
                        // example "  Head   Office" becomes " Head Office".
                        item.SENDERNAME = System.Text.RegularExpressions.Regex.Replace(item.SENDERNAME, @"\s+", " ");
                    }


                    Transactions = trans;
                }



                IsLoading = false;

            }
            catch (Exception ex)
            {

                ExceptionHandler.ExcCatch(ex);
                IsLoading = false;

            }

        }



    }
}
