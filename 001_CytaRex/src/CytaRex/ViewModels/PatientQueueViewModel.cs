/*
 * Fetches every queue entry and gives each one a display colour based on its status name. If the
 * list is empty, it shows a message instead.
 */
using System;
using System.Collections.Generic;
using CytaRex.Models;
using PELDADOR.Models;
using System.ComponentModel;
using CytaRex.Localization;
namespace CytaRex.ViewModels
{
    class PatientQueueViewModel : BaseViewModel, INotifyPropertyChanged
    {
        public List<Queue> Data { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Index used by the colour loop; it stays public, so after a load it holds the entry
        /// count.
        /// </summary>
        public int i { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// Set to true, together with Text, only when the fetch returns no entries.
        /// </summary>
        public bool IsEmpty = false;

        public PatientQueueViewModel()
        {
        }
        /// <summary>
        /// Not called from the constructor, so the view must call it. Exceptions only clear loading
        /// and leave Data, Text and IsEmpty as they were.
        /// </summary>
        public async void GetAllPationtQueue()
        {
            IsLoading = true;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            try
            {
            Data = await UserHelper.sharedHelper().AllPatientQueue(-1,true);
            if (Data != null && Data.Count > 0)
            {
                i = 0;
                // size counts down from Count while i counts up from 0; with three entries, i
                // takes the values 0, 1 and 2, and the loop stops when size reaches 0.
                for (int size = Data.Count; size != 0; size--)
                {
                    // A status name that matches no case leaves that entry's CaseColor unchanged;
                    // "Open" and "CheckedIn" get the same colour string.
                    switch (Data[i].ReservationStatusNameAr)
                    {
                        case "Waiting Cofirmation":
                            Data[i].CaseColor = "#f7a626";
                            break;
                        case "Confirmed":
                            Data[i].CaseColor = "#68931b";
                            break;
                        case "Rejected":
                            Data[i].CaseColor = "#c91911";
                            break;

                        case "Deleted":
                            Data[i].CaseColor = "#9d9c9c";
                            break;

                        case "Finished":
                            Data[i].CaseColor = "#0d4972";
                            break;

                        case "Open":
                            Data[i].CaseColor = "#2299b2";
                            break;

                        case "CheckedIn":
                            Data[i].CaseColor = "#2299b2";
                            break;
                    }

                    i++;

                }
                // Data is signalled only after every entry has its colour, so the list binds once
                // with all colours set.
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Data"));
                IsLoading = false;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            }
            else

            {
                // A null or empty result takes this path, which sets the message and the empty
                // flag.
                Text = LocalQless.AlertNoPrevAppiont;
                IsEmpty = true;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Text"));
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsEmpty"));
                IsLoading = false;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            }
            }
            catch (Exception)
            {
                IsLoading = false;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            }
        }
    }
}
