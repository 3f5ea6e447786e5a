/*
 * Lets the user pick people to transfer a transaction to, from up to three lists: direct
 * employees, managers and all employees. The constructor binds the lists and shows the manager and
 * all-employee sections only when that data is present. Tapping a row flips that item's isSelected
 * flag. The Next button collects the numbers of every selected item into TransferTo_Arr and passes
 * them, with the transaction and procedure, to the notes page. Tapping a header expands or
 * collapses its section.
 */
using PELDADOR.Models;
using Microsoft.AppCenter.Analytics;
using CytaRex.Forms.NewServices;
using CytaRex.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ETransEmployeeList : ContentPage
    {
        List<ETransManager> magersList;
        List<ETransEmployee> EmployeeList;
        List<Mangers_AllEmployee> AllEmployeeList;
        ETransDetailsViewModel vm;
        ETransaction eTransaction;
        string TransProcedure;
        /// <summary>
        /// Rebuilt on each Next tap from the current selections, and handed on to the notes page.
        /// </summary>
        public string[] TransferTo_Arr;
        List<string> TransferTo_List;

        public ETransEmployeeList(List<ETransEmployee> _EmployeeList, List<ETransManager> _magersList, List<Mangers_AllEmployee> _AllmagersList, ETransaction _eTransaction, string _TransProcedure)
        {
            InitializeComponent();

            vm = new ETransDetailsViewModel();
            BindingContext = vm;
            TransferTo_List = new List<string>();

            magersList = _magersList;
            eTransaction = _eTransaction;
            TransProcedure = _TransProcedure;
            EmployeeList = _EmployeeList;
            AllEmployeeList = _AllmagersList;
            Employeelistview.ItemsSource = EmployeeList;

            // A non-null but empty manager list still shows its section, while the all-employee
            // section below also needs Count > 0.
            if (magersList != null)
            {
                MangerListHeader.IsVisible = true;
                mngrslistview.IsVisible = true;
                mngrslistgrid.IsVisible = true;
                mngrslistview.ItemsSource = magersList;
            }

            if (AllEmployeeList != null && AllEmployeeList.Count > 0)
            {
                AllEmployeeListHeader.IsVisible = true;
                AllEmployeelistview.IsVisible = true;
                AllEmployeelistGrid.IsVisible = true;
                AllEmployeelistview.ItemsSource = AllEmployeeList;
            }

            // When the view model reports a response, the page shows it as an alert and then
            // returns to the root page.
            vm.ShowResponseAlert += (string response) =>
            {
                DisplayAlert(Localization.Employee.LocalETransEmployeeList.LBLAlert, response, "OK");
                Navigation.PopToRootAsync();
            };
        }

        /// <summary>
        /// Only builds the XAML. No lists, view model or transaction are set here.
        /// </summary>
        public ETransEmployeeList()
        {
            InitializeComponent();
        }

        public void OmItemTapped_employeeList(object o, ItemTappedEventArgs e)
        {
            var m = e.Item as ETransEmployee;
            // The flag is flipped, so tapping the same row twice deselects it.
            m.isSelected = !m.isSelected;
        }

        public void OmItemTapped_MangerList(object o, ItemTappedEventArgs e)
        {
            var m = e.Item as ETransManager;
            m.isSelected = !m.isSelected;
        }

        public void OmItemTapped_AllEmployeeList(object o, ItemTappedEventArgs e)
        {
            var m = e.Item as Mangers_AllEmployee;
            m.isSelected = !m.isSelected;
        }

        async void NextButTapped(object sender, EventArgs e)
        {
            // A fresh list on each tap means earlier taps never add duplicate numbers.
            TransferTo_List = new List<string>();

            foreach (var a in EmployeeList)
            {
                if (a.isSelected == true)
                    TransferTo_List.Add(a.EMP_NO);
            }

            // Manager rows give EMPLOYEE_NO, while the two employee lists give EMP_NO. If employee
            // A and manager B are selected, the array is [A.EMP_NO, B.EMPLOYEE_NO], in this order
            // of lists.
            if (magersList != null)
            {
                foreach (var a in magersList)
                {
                    if (a.isSelected == true)
                        TransferTo_List.Add(a.EMPLOYEE_NO);
                }
            }

            if (AllEmployeeList != null)
            {
                foreach (var m in AllEmployeeList)
                {
                    if (m.isSelected == true)
                    {
                        TransferTo_List.Add(m.EMP_NO);
                    }
                }
            }
            TransferTo_Arr = TransferTo_List.ToArray();
            // Pushes onto the master-detail page's Detail navigation stack, not onto this page's
            // own Navigation.
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new EtransAddNotesView(eTransaction, TransProcedure, TransferTo_Arr));
        }

        private void MangersListHeader_OnTapped(object sender, EventArgs e)
        {
            mngrslistgrid.IsVisible = !mngrslistgrid.IsVisible;
            // The down arrow shows while the section is expanded, and the up arrow while it is
            // collapsed.
            MangersArrow.Source = mngrslistgrid.IsVisible ? "arrow_dwn.png" : "arrow_up.png";
        }

        private void EmployeeListHeader_OnTapped(object sender, EventArgs e)
        {
            EmployeelistGrid.IsVisible = !EmployeelistGrid.IsVisible;
            EmployeeArrow.Source = EmployeelistGrid.IsVisible ? "arrow_dwn.png" : "arrow_up.png";
        }

        private void AllEmployeeListHeader_OnTapped(object sender, EventArgs e)
        {
            AllEmployeelistGrid.IsVisible = !AllEmployeelistGrid.IsVisible;
            AllEmployeeArrow.Source = AllEmployeelistGrid.IsVisible ? "arrow_dwn.png" : "arrow_up.png";
        }
    }
}
