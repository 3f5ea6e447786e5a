/*
 * Loads three levels of Marz data for display: a list of positions, the tasks of one position
 * (found by its MarzID), and a formatted detail string for one task (found by its MarzID). Each
 * call goes through the shared employee service helper and sets IsLoading true around the await.
 * On any exception it records the error with App Center, clears IsLoading and raises fireAlert
 * with the network error message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using PELDADOR.Helpers;
using PELDADOR.Models;
using Microsoft.AppCenter.Crashes;
using CytaRex.Localization;
using CytaRex.ViewModels;
namespace CytaRex
{
    public class MarzViewModel : CytaRex.ViewModels.BaseViewModel
    {

        /// <summary>
        /// Backs IsLoading. It is set true before each service call and cleared on both the success
        /// and the failure path.
        /// </summary>
        private bool _IsLoading;
        public bool IsLoading
        {
            get
            {
                return _IsLoading;
            }
            set
            {
                SetProperty(ref _IsLoading, value);
            }
        }

        #region Fire-Alert
        public delegate void FireAlert(string title, string alert);
        /// <summary>
        /// Raised with an empty title and the network error text when a load fails.
        /// </summary>
        public event FireAlert fireAlert;
        #endregion

        private List<PELDADOR.Models.Table> _positions;
        public List<PELDADOR.Models.Table> positions
        {
            get
            {
                return _positions;
            }
            set
            {
                SetProperty(ref _positions, value);
            }
        }

        private List<PELDADOR.Models.Table> _tasks;
        public List<PELDADOR.Models.Table> tasks
        {
            get
            {
                return _tasks;
            }
            set
            {
                SetProperty(ref _tasks, value);
            }
        }

        public async Task getPositions()
        {
            try
            {
                IsLoading = true;
                // Replaces the whole list through the property setter, so the new positions reach
                // bindings only after the await completes.
                positions = await EmployeeServiceHelper.sharedHelper().ViewMarzPositions();
                IsLoading = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }
        public async Task getTasksForPosition(PELDADOR.Models.Table Position)
        {
            try
            {
                IsLoading = true;

                // Only the position's MarzID is sent. The result replaces any tasks loaded for an
                // earlier position.
                tasks = await EmployeeServiceHelper.sharedHelper().ViewMarzTasksForPositionId(Position.MarzID);
                IsLoading = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }

        public async Task<string> getTaskDetails(PELDADOR.Models.Table task)
        {
            // Starts empty, so a failed call returns an empty string rather than null.
            string detailsStr = "";
            try
            {
                IsLoading = true;

                var details = await EmployeeServiceHelper.sharedHelper().ViewMarzTaskDetails(task.MarzID);
                IsLoading = false;
                // Only the first details entry is used. The task title fills slot 0 of the
                // localized template, and Completed through UsedDistWeight fill slots 1 to 7. An
                // empty result makes details[0] throw, which takes the catch path and returns the
                // empty string.
                detailsStr = String.Format(LocalMarz.LBLDataTitles, task.Title, details[0].Completed, details[0].ItemStatusName, details[0].EStartDate, details[0].EEndDate, details[0].TypeName, details[0].Weight, details[0].UsedDistWeight);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }

            return detailsStr;
        }
    }
}
