/*
 * Loads the patient's sub-records when the view model is created. It either publishes Data or,
 * when there is nothing to show, sets an empty-state message.
 */
using System;
using System.Collections.Generic;
using CytaRex.Models;
using PELDADOR.Models;
using System.ComponentModel;
using CytaRex.Localization;
namespace CytaRex.ViewModels
{
    class PatientSubViewModel: BaseViewModel, INotifyPropertyChanged
    {
        public List<PSub> Data { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        public string Text { get; set; }
        public bool IsEmpty = false;

        public PatientSubViewModel()
        {
            // Starts the load without awaiting it, so Data is filled in after construction.
            PatientSub();
        }

        public async void PatientSub()
        {
            IsLoading = true;
            try
            {
                Data = await UserHelper.sharedHelper().GetPatientSub(true);
            }
            catch (Exception)
            {
                // A failed request is treated as an empty result, so the user sees the empty-state
                // message rather than an error.
                Data = null;
            }
            // A null list (from a failure or from the server) and an empty list lead to the same
            // message.
            if (Data == null || Data.Count == 0)

            {

                Text = LocalQless.AlertNosubPat;
                IsEmpty = true;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Text"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsEmpty"));
                IsLoading = false;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsLoading"));

            }
            else
            {

                // Every raise here uses ?., so the load does nothing visible if no view is
                // listening yet.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Data"));
                IsLoading = false;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsLoading"));

            }

        }
    }
}
