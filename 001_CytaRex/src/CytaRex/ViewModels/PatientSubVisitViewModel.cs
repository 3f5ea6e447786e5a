/*
 * Loads the visit list for one patient, given as a numeric id string. It shows the list when there
 * are rows and sets an empty-state message and flag when there are none.
 */
using System;
using System.Collections.Generic;
using CytaRex.Models;
using PELDADOR.Models;
using System.ComponentModel;
using CytaRex.Localization;
namespace CytaRex.ViewModels
{
    class PatientSubVisitViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public List<VisitsData> Data { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        public string Text { get; set; }
        public bool IsEmpty = false;
        public PatientSubVisitViewModel()
        { }

        /// <summary>
        /// Called by the view with an id, not by the constructor. It works like
        /// VisitsViewModel.PationtVisite but sends this parsed id in place of -1.
        /// </summary>
        public async void PationtSubVisite(string Pateintid)
        {
            // Convert.ToInt32 needs a numeric string, and a null id becomes 0; this parse runs
            // before the try block below.
            int intvalue = System.Convert.ToInt32(Pateintid);
            IsLoading = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            try
            {
                Data = await UserHelper.sharedHelper().GetPatientVisits(intvalue, true);
            }
            catch (Exception)
            {
                // Any failure in the request becomes null, so it falls through to the empty-state
                // branch.
                Data = null;
            }
            if (Data == null || Data.Count == 0)

            {

                // Uses the same "no previous appointments" text as VisitsViewModel.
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
