/*
 * Drives the queue screen. PatientInfo first checks whether the patient has a file, and only when
 * one exists does it start PationtQueue. PationtQueue colours each queue entry by status and then
 * asks for that entry's waiting number.
 */
using System;
using System.Collections.Generic;
using CytaRex.Models;
using PELDADOR.Models;
using System.ComponentModel;
using CytaRex.Localization;
namespace CytaRex.ViewModels
{
    class QlessViewModel: BaseViewModel, INotifyPropertyChanged
    {
        public List<Queue> Data { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Result of CPatientInfo; NoFile always holds its opposite after a successful check.
        /// </summary>
        public bool fileinfo { get; set; }
        public bool NoFile { get; set; }
        public int i { get; set; }
        public string userID { get; set; }
        /// <summary>
        /// Holds the waiting list fetched for the most recent queue entry only, because the loop
        /// replaces it on every row.
        /// </summary>
        public List<Qwaiting> Qwait { get; set; }
        public string Text { get; set; }
        public bool IsEmpty=false;

        public QlessViewModel()
        {
        }
        /// <summary>
        /// Returns without raising anything if the file check throws, so fileinfo and NoFile keep
        /// their old values.
        /// </summary>
        public async void PatientInfo()
        {
           

            try
            {
                fileinfo  =  await UserHelper.sharedHelper().CPatientInfo();
            }
            catch (Exception)
            {
                return;
            }
            if (fileinfo == false)
            {
                NoFile = true;
            }
            else
            {
                NoFile = false;
                // Not awaited, so the fileinfo and NoFile notifications below are raised while the
                // queue is still loading.
                PationtQueue();
               
            }
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("fileinfo"));
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("NoFile"));


        }




        public async void PationtQueue()
        {
            IsLoading = true;
            PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            try
            {
            Data = await UserHelper.sharedHelper().GetPatientQueue(-1,true);
            


            if (Data != null && Data.Count > 0)
            {
                i = 0;
                // Goes through the entries in order, from index 0 to Count-1, as in
                // PatientQueueViewModel.
                for (int size = Data.Count; size != 0; size--)
                {
                    // Status names that match no case keep whatever CaseColor they already had.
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
                    // One waiting-list request per entry, each awaited in turn, so ten entries
                    // mean ten requests one after another. Only the first row's WaitingNo is used,
                    // and WaitNo is left unset when the list is null or empty.
                    Qwait = await UserHelper.sharedHelper().Qwaiting(Data[i].QueuID, -1,true);
                    if (Qwait != null && Qwait.Count > 0)
                        Data[i].WaitNo = Qwait[0].WaitingNo;

                    i++;

                }
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Data"));
                // Qwait is signalled once, after the loop, when it holds the last entry's list.
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Qwait"));
                IsLoading = false;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            }
            else

            {
                // The empty-state text here is the "no appointments today" message, unlike the
                // previous-appointments text on the other queue screens.
                Text = LocalQless.AlertNoAppointToday;
                IsEmpty = true;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Text"));
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsEmpty"));
                IsLoading = false;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            }
            }
            catch (Exception)
            {
                // An exception in the fetch or in any waiting-number call stops the loop, so
                // entries before it may already have colours and waiting numbers that were never
                // signalled.
                IsLoading = false;
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            }
        }       
    }
}
