/*
 * Drives a multi-step form that sends a request with a title, branch, main KPI, sub-KPI,
 * description and file title, and also loads the user's past requests. Construction loads branches
 * and main KPIs in the background. Choosing a main KPI loads its sub-KPIs and clears any earlier
 * sub-KPI choice. GoToNextFromStepIndex checks the current step before raising GoToNextEvent, and
 * addNewRasd sends the collected values and resets the form when the reply reports success. The
 * lists and selections are plain properties, so the view learns about new data through the
 * DataChanged events.
 */
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using CytaRex.Localization;
using CytaRex.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using PELDADOR.Enums;
using PELDADOR.Helpers;
using PELDADOR.Models;
using CytaRex.Views;

namespace CytaRex
{
    public class MarsdViewModel:BaseViewModel
    {
        #region Bindable Properties
        private string _message;
        private string _title;
        private List<Table> _history;

        /// <summary>
        /// Passed to AddNewRasd as the file title; no step checks it.
        /// </summary>
        public string fileTitle { get; set; }
        public Table selectedBranch { get; set; }
        public Table selectedMainKPI { get; set; }
        public Table selectedSubKPI { get; set; }

        /// <summary>
        /// An index of -1 means nothing is chosen. The constructor and a successful submit set all
        /// three indexes to -1.
        /// </summary>
        public int selectedBranchIndex { get; set; }
        public int selectedMainKPIIndex { get; set; }
        public int selectedSubKPIIndex { get; set; }

        public List<Table> branches { get; set; }
        public List<Table> mainKPIs { get; set; }
        public List<Table> subKPIs { get; set; }

        /// <summary>
        /// message, title and history raise property changes through SetProperty, unlike the plain
        /// properties above.
        /// </summary>
        public string message
        {
            get { return _message; }
            set
            {
                SetProperty(ref _message, value);
            }
        }
        public string title
        {
            get { return _title; }
            set
            {
                SetProperty(ref _title, value);
            }
        }
        public List<Table> history
        {
            get { return _history; }
            set
            {
                SetProperty(ref _history, value);
            }
        }

        #endregion

        #region non Bindable Properties
        public event FireAlert fireAlert;
        public delegate void FireAlert(string title, string alert);

        public event DataChanged BranchesDataChangedEvent;
        public event DataChanged MainKPIDataChangedEvent;
        public event DataChanged SubKPIDataChangedEvent;
        public event DataChanged MarsadAddedEvent;
        public event DataChanged clearData;
        public event DataChanged MarsadHistoryDataChangedEvent;
        public event DataChanged GoToNextEvent;
        public event DataChanged resetEvent;
        public delegate void DataChanged();


        #endregion

        /// <summary>
        /// getBranches and getMainKPIs are async void and are not awaited, so branches and mainKPIs
        /// stay null until their events fire. history starts as an empty list rather than null
        /// until getHistory replaces it.
        /// </summary>
        public MarsdViewModel()
        {
            selectedBranchIndex = -1;
            selectedMainKPIIndex = -1;
            selectedSubKPIIndex = -1;
            getBranches();
            getMainKPIs();
            history = new List<Table>();
        }

        /// <summary>
        /// An index of -1 is ignored and leaves the current choice; any other index must lie within
        /// mainKPIs. Picking a new main KPI always reloads the sub-KPIs. For example, picking main
        /// KPI 2 and sub-KPI 1, then main KPI 0, leaves the sub-KPI index at -1 and the sub-KPI
        /// null.
        /// </summary>
        public void selectMainKPIAtIndex(int index)
        {
            if (index != -1)
            {
                selectedMainKPIIndex = index;
                selectedMainKPI = mainKPIs[index];
                getSubKPIs();
            }
        }
        /// <summary>
        /// Indexes into subKPIs, so it must run only after the sub-KPIs for the current main KPI
        /// have loaded.
        /// </summary>
        public void selectSubKPIAtIndex(int index)
        {
            if (index != -1)
            {
                selectedSubKPIIndex = index;
                selectedSubKPI = subKPIs[index];
            }
        }
        public void selectBranchAtIndex(int index)
        {
            if (index != -1)
            {
                selectedBranchIndex = index;
                selectedBranch = branches[index];
            }
        }

        private async void getBranches()
        {
            try
            {
                IsLoading = true;
                branches = await EmployeeServiceHelper.sharedHelper().getBranches();
                BranchesDataChangedEvent();
                IsLoading = false;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);

                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }
        private async void getMainKPIs()
        {
            try
            {
                IsLoading = true;
                mainKPIs = await EmployeeServiceHelper.sharedHelper().getMainKPI();
                MainKPIDataChangedEvent();
                IsLoading = false;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);

                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }
        /// <summary>
        /// The sub-KPI choice is cleared before the request, so a sub-KPI of the previous main KPI
        /// does not stay selected with the new one.
        /// </summary>
        private async void getSubKPIs()
        {
            selectedSubKPIIndex = -1;
            selectedSubKPI = null;
            try
            {
                IsLoading = true;
                var subKPI  = await EmployeeServiceHelper.sharedHelper().getSubKPI(selectedMainKPI.ID.ToString());
                subKPIs = subKPI;
                SubKPIDataChangedEvent();
                IsLoading = false;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);

                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }

        /// <summary>
        /// Returns true for an empty string or one made only of '0' to '9'. Step 0 rejects empty
        /// titles before calling it.
        /// </summary>
        private bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                { return false; }
            }
            return true;
        }

        /// <summary>
        /// Expects selectedMainKPI, selectedSubKPI and selectedBranch to be set, as steps 1 to 3 of
        /// GoToNextFromStepIndex require. If one is null, the exception is thrown inside the try
        /// and leads to the network error alert.
        /// </summary>
        public async void addNewRasd()
        {
            try
            {
                Analytics.TrackEvent("Marsad-View-AddNewRasd-Action");
                IsLoading = true;
                var addRasd = await EmployeeServiceHelper.sharedHelper().AddNewRasd(title, 
                                                                                   selectedMainKPI.ID.ToString(),
                                                                                   selectedSubKPI.ID.ToString(), 
                                                                                   selectedBranch.ID.ToString(),
                                                                                   message, fileTitle);
                IsLoading = false;
                // Success is judged only by whether the reply text contains "Added". On success
                // the alert is raised first, then resetEvent and clearData. After those, the
                // fields are cleared and the indexes go back to -1.
                if (addRasd.Contains("Added"))
                {
                    fireAlert(LocalMarsd.AlertRequestStaus, LocalMarsd.AlertRequestAdded);
                    resetEvent();
                    clearData();
                    title = "";
                    message = "";
                    selectedBranch = null;
                    selectedMainKPI = null;
                    selectedSubKPI = null;
                    selectedBranchIndex = -1;
                    selectedMainKPIIndex = -1;
                    selectedSubKPIIndex = -1;
                }
                else
                {
                    fireAlert(LocalMarsd.AlertRequestStaus, LocalMarsd.AlertRequestNotAdded);
                }
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);

                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }

        public async void getHistory()
        {
            try
            {
                IsLoading = true;

                // Students read their history from the student service and all other user types
                // from the employee service, based on the type stored in UserHelper.
                if( UserHelper.sharedHelper().userType == (int)UserType.Student )
                {
                    history =  await StudentServicesHelper.sharedHelper().getMarsadHistory();
                }
                else
                {
                    history = await EmployeeServiceHelper.sharedHelper().getMarsadHistory();
                }

                // Titles are shortened in place on the fetched records, so history holds display
                // titles. A 30-character title becomes its first 22 characters plus "...", 25 in
                // all, and null titles are skipped.
                foreach (Table table in history)
                {
                    if (table.Title != null && (table.Title.Length > 22))
                    {
                        table.Title = table.Title.Substring(0, 22) + "...";
                    }
                }
                MarsadHistoryDataChangedEvent();
                IsLoading = false;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);

                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }
        /// <summary>
        /// Steps 0 to 4 each check one field and return early with an alert if it fails. Any other
        /// step index has no check and always advances.
        /// </summary>
        public void GoToNextFromStepIndex(int stepIndex)
        {
            switch (stepIndex)
            {
                case 0:

                    // The three title checks are ordered so that each input gets the fitting
                    // alert: "" gets the required alert, "   " the spaces alert and "123" the
                    // numbers alert. "Room 12" passes all three.
                    if (string.IsNullOrEmpty(title))
                    {
                        fireAlert(Messages1.Wrong, LocalMarsd.AlertRequiredAddress);
                        return;
                    }
                    else if (string.IsNullOrWhiteSpace(title))
                    {
                        fireAlert(Messages1.Wrong, LocalMarsd.AlertNoSpacesInAddress);
                        return;
                    }
                    else if (IsDigitsOnly(title))
                    {
                        fireAlert(Messages1.Wrong, LocalMarsd.AlertNoNumInAddress);
                        return;

                    }
                    break;
                case 1:
                    if (selectedBranch == null)
                    {
                        fireAlert(Messages1.Wrong, LocalMarsd.AlertRequiredBranch);
                        return;
                    }
                    break;
                case 2:
                    if (selectedMainKPI == null)
                    {
                        fireAlert(Messages1.Wrong, LocalMarsd.AlertRequiredMainKPI);
                        return;
                    }
                    break;
                case 3:
                    if (selectedSubKPI == null)
                    {
                        fireAlert(Messages1.Wrong, LocalMarsd.AlertRequiredSubKPI);
                        return;
                    }
                    break;
                case 4:
                    // Only a null or empty description is rejected here, so a description of
                    // spaces passes, unlike a title of spaces.
                    if(string.IsNullOrEmpty(message))
                    {
                        fireAlert(Messages1.Wrong, LocalMarsd.AlertRequiredDescription);
                        return;
                    }
                    break;

            }
            GoToNextEvent();
        }
    }
}
