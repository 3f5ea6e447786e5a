/*
 * Lets the user pick recipients for an electronic transaction from up to three lists and passes
 * their employee numbers to the notes page. The constructor binds the lists. It groups employees
 * by department name and shows each manager section only when its list has items. The Next handler
 * gathers every selection, rebuilds TransferTo, opens the notes page, then clears the selections.
 * Exceptions in either method go to ExceptionHandler.ExcCatch.
 */
using CytaRex.Localization.Employee;
using CytaRex.Models.Employee;
using CytaRex.Services.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Employee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ETransactionEmployeesListView : ContentPage
    {
        public ElectronicTransactionsModel ETransaction;
        public List<ETransEmployee> EmployeeList;
        public List<ETransManager> ManagersList;
        public List<Mangers_AllEmployee> Managers_AllEmployeesList;
        public string SelectedProcedure;
        /// <summary>
        /// Reused across Next taps and rebuilt from the current selections each time, not
        /// accumulated.
        /// </summary>
        List<string> TransferTo;
        public ETransactionEmployeesListView(ElectronicTransactionsModel ETransaction, List<ETransEmployee> EmployeeList, List<ETransManager> ManagersList, List<Mangers_AllEmployee> Managers_AllEmployeesList, string SelectedProcedure)
        {
            try
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("ETransactionEmployeesListView-View");
                InitializeComponent();
                this.ETransaction = ETransaction;
                this.EmployeeList = EmployeeList;
                this.ManagersList = ManagersList;
                this.Managers_AllEmployeesList = Managers_AllEmployeesList;
                this.SelectedProcedure = SelectedProcedure;
                TransferTo = new List<string>();
                // Grouping yields one group per distinct DEPT_NAME_A, so five employees in two
                // departments give two groups. A null EmployeeList throws here, which skips the
                // remaining bindings.
                var manage = EmployeeList.GroupBy(x => x.DEPT_NAME_A).ToList();
                Employee_CollectionView.ItemsSource = manage;
                Managers_CollectionView.ItemsSource = ManagersList;
                AllEmployees_CollectionView.ItemsSource = Managers_AllEmployeesList;
                // Only a non-empty list sets its section visible; this code never hides a section.
                if (ManagersList != null && ManagersList.Count > 0)
                {
                    Managers_Section.IsVisible = true;
                }
                if (Managers_AllEmployeesList != null && Managers_AllEmployeesList.Count > 0)
                {
                    AllEmployees_Section.IsVisible = true;
                }

            }
            catch (Exception exc) { ExceptionHandler.ExcCatch(exc); }
        }
        async void NextBtn_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                var Emp_SelectedSheet = Employee_CollectionView.SelectedItems.Cast<ETransEmployee>().ToList();
                var manager_selectedSheet = Managers_CollectionView.SelectedItems.Cast<ETransManager>().ToList();
                var AllEmployee_selectedSheet = AllEmployees_CollectionView.SelectedItems.Cast<Mangers_AllEmployee>().ToList();
                // Clearing first drops numbers from an earlier tap, so a second Next sends only
                // the current picks.
                if (TransferTo.Count > 0) { TransferTo.Clear(); }
                // Numbers are appended as employees, then managers, then all employees, with no
                // duplicate check, so a person picked in two lists appears twice.
                TransferTo.AddRange(Emp_SelectedSheet.Select(m => m.EMP_NO));
                TransferTo.AddRange(manager_selectedSheet.Select(m => m.EMPLOYEE_NO));
                TransferTo.AddRange(AllEmployee_selectedSheet.Select(m => m.EMP_NO));
                await Shell.Current.Navigation.PushAsync(new ETransactionAddNotesView(ETransaction, SelectedProcedure, TransferTo));

                // Runs after PushAsync completes, so selections are cleared once the notes page
                // has been pushed.
                Employee_CollectionView.SelectedItems = null;
                Managers_CollectionView.SelectedItems = null;
                AllEmployees_CollectionView.SelectedItems = null;
            }
            catch (Exception exc) { ExceptionHandler.ExcCatch(exc); }


        }
    }
}
