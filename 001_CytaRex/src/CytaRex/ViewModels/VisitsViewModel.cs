/*
 * Loads the current user's visits when the view model is created. It publishes them as Data, or
 * sets a no-previous-appointments message and flag when the list is missing or empty.
 */
using System;
using System.Collections.Generic;
using CytaRex.Models;
using PELDADOR.Models;
using System.ComponentModel;
using CytaRex.Localization;
namespace CytaRex.ViewModels
{
    public class VisitsViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public List<VisitsData> Data { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        public string Text { get; set; }
        public bool IsEmpty = false;
        public VisitsViewModel()
        {
            // Starts the load without awaiting it; the view is updated through property-change
            // events.
            PationtVisite();
        }

        /// <summary>
        /// Sets IsLoading here without raising a change for it; only the branches below raise
        /// IsLoading.
        /// </summary>
        public async void PationtVisite()
        {
            IsLoading = true;
            try
            {
                // Passes -1 in the id slot, where PatientSubVisitViewModel passes a specific
                // patient's id.
                Data = await UserHelper.sharedHelper().GetPatientVisits(-1, true);
            }
            catch (Exception)
            {
                // Failure is treated as no data, which leads to the empty-state branch below.
                Data = null;
            }
            if (Data == null || Data.Count == 0)

            {

                Text = LocalQless.AlertNoPrevAppiont;
                IsEmpty = true;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Text"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsEmpty"));
                IsLoading = false;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsLoading"));

            }
            else
            {

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Data"));
                IsLoading = false;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsLoading"));

            }

        }
    }
}
