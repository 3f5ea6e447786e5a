/*
 * Loads the student's financial transactions when the view model is constructed and rewrites each
 * entry date into a short display form. The constructor starts GetFinanceTransactions without
 * awaiting it, so the list appears later through the property's change notification. IsLoading is
 * set before the fetch and cleared after it.
 */
using CytaRex.Models.Academic.Student;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Academic.Student
{
    class StudentFinancialTransactionViewModel : BaseViewModel
    {
        private ObservableCollection<PELDADOR.Models.NewDataSetTable> _sTudentFinancialList { get; set; }
        public ObservableCollection<PELDADOR.Models.NewDataSetTable> sTudentFinancialList
        {
            get { return _sTudentFinancialList; }
            set { _sTudentFinancialList = value; OnPropertyChanged("sTudentFinancialList"); }
        }

        public StudentFinancialTransactionViewModel()
        {
            try
            {
                GetFinanceTransactions();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        public async Task<ObservableCollection<PELDADOR.Models.NewDataSetTable>> GetFinanceTransactions()
        {
            try
            {
                IsLoading = true;
                sTudentFinancialList = await StudentServ.sharedHelper().GetFinanceTransactions();
                if(sTudentFinancialList != null && sTudentFinancialList.Count > 0)
                {
                    foreach (var transaction in sTudentFinancialList)
                    {
                        // Parses the stored text using invariant-culture rules, then formats it
                        // with the current culture's short date pattern ("d"). A date that cannot
                        // be parsed throws and jumps to the catch block, which leaves the
                        // remaining entries unconverted.
                        transaction.TBRACCD_ENTRY_DATE = DateTime.Parse(transaction.TBRACCD_ENTRY_DATE, CultureInfo.InvariantCulture).ToString("d");
                    }
                }
                IsLoading = false;
                return sTudentFinancialList;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                IsLoading = false;
                // On failure the caller gets null, while the property keeps whatever was assigned
                // before the exception.
                return null;
            }
        }
    }
}
