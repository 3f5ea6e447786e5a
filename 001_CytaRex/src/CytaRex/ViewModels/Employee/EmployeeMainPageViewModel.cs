using CytaRex.Helper.Employee;
using CytaRex.Models.Employee;
using CytaRex.Models.Employee.EmployeeHome;
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using CytaRex.View.StudentsAffairs;
using CytaRex.View.StudentsAffairs.ESDAView;
using CytaRex.AppComman;
using CytaRex.Localization;
using CytaRex.Views.Employee;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Employee
{
    /// <summary>
    /// View model for the employee home screen: name, photo and the three newest electronic
    /// transactions.
    /// </summary>
    class EmployeeMainPageViewModel : BaseViewModel
    {
        private List<ElectronicTransactionsModel> _ETransInbox;
        public List<ElectronicTransactionsModel> ETransInbox
        {
            get { return _ETransInbox; }
            set { _ETransInbox = value; OnPropertyChanged("ETransInbox"); }
        }

        private ElectronicTransactionsModel _SelectedTransaction;
        public ElectronicTransactionsModel SelectedTransaction
        {
            get { return _SelectedTransaction; }
            set { _SelectedTransaction = value; OnPropertyChanged("SelectedTransaction"); }
        }
        
        public ICommand SelectedTransactionCommand { get; set; }

        /// <summary>
        /// The name is read from the service every time the getter runs. The backing field only
        /// caches the last value read.
        /// </summary>
        private string _userName;
        public string userName
        {
            get
            {
                _userName = EmployeeServ.sharedHelper().employeeName;
                return _userName;
            }
        }

        public ImageSource userImage
        {
            get
            {
                try
                {
                    // The indexer on Properties throws when the key is absent, so a first launch
                    // with no stored image falls into the catch and returns null. The default
                    // image is stored only when the key exists with a null value.
                    if (Application.Current.Properties["UserImage"] != null)
                        return (ImageSource)Application.Current.Properties["UserImage"];
                    else
                    {
                        Application.Current.Properties["UserImage"] = ImageSource.FromFile("defualt_img.png");
                        return (ImageSource)Application.Current.Properties["UserImage"];
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                    return null;
                }
            }
            // The setter ignores its value and only raises a change notification, so the binding
            // reads the getter again.
            set
            {
                OnPropertyChanged("userImage");
            }
        }

        public EmployeeMainPageViewModel()
        {
            try
            {
                SelectedTransactionCommand = new Command(Navigation);
            }catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Opens the tapped transaction and then clears the selection, so tapping the same item
        /// again still triggers the command.
        /// </summary>
        public async void Navigation()
        {
           
            try
            {
                if (SelectedTransaction != null)
                {
                    await Shell.Current.Navigation.PushAsync(new ETransactionDetailsView(SelectedTransaction));
                    SelectedTransaction = null;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
            
        }

        /// <summary>
        /// Loads the transactions and keeps at most the first three, assuming the service returns
        /// them newest first. A null result leaves the current list unchanged.
        /// </summary>
        public async void GetData()
        {

            try
            {
                IsLoading = true;
                List<ElectronicTransactionsModel> ETransactions = new List<ElectronicTransactionsModel>();
                List<ElectronicTransactionsModel> Etransaction = new List<ElectronicTransactionsModel>();
                ETransactions = await EmployeeServ.sharedHelper().GetUserETrans();
                if (ETransactions != null)
                {
                    foreach (var t in ETransactions)
                    {
                        // Runs of whitespace in sender names collapse to one space, so "A  \n B"
                        // becomes "A B". A null SENDERNAME throws here and aborts the whole load.
                        t.SENDERNAME = Regex.Replace(t.SENDERNAME, @"\s+", " ");
                    }

                    if (ETransactions.Count > 3)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            Etransaction.Add(ETransactions[i]);
                        }
                    }
                    else
                    {
                        // With three or fewer items, the service's own list is shown as it is,
                        // without a copy.
                        Etransaction = ETransactions;
                    }

                    ETransInbox = Etransaction;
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
