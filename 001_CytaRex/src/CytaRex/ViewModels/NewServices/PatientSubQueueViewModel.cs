/*
 * Loads a patient's appointment queues for display and colors each entry by its reservation
 * status. PationtSubQueue fetches the patient's queue through GetPatientQueue and, for each entry,
 * also asks Qwaiting for the entry's waiting number. AllPatientSubQueue fetches AllPatientQueue
 * and only sets colors. Both turn the id string into an int, set IsLoading and raise change
 * notifications by hand. When the list is null or empty, they set a localized message and a flag
 * instead. On an exception they only clear IsLoading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CytaRex.Localization;
using CytaRex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace CytaRex.ViewModels.NewServices
{
    class PatientSubQueueViewModel : BaseViewModel,INotifyPropertyChanged

    {
        /// <summary>
        /// Set to true, with a notification, only when PationtSubQueue gets no entries; it is never
        /// set back to false here.
        /// </summary>
        public bool IsEmpty;
        public bool IsEmptyQ;

        public List<Queue> Data { get; set; }


        public List<Queue> QueueData { get; set; }


        /// <summary>
        /// Index that PationtSubQueue moves forward through Data; AllPatientSubQueue uses a in the
        /// same way for QueueData.
        /// </summary>
        public int i { get; set; }
        public int a { get; set; }
        public int x { get; set; }
           public int y { get; set; }


        public string userID { get; set; }

        /// <summary>
        /// Keeps the Qwaiting result from the most recent loop pass, so after the loop it belongs
        /// to the last entry.
        /// </summary>
        public List<Qwaiting> Qwait { get; set; }

        public string Text { get; set; }

        public string TextQ { get; set; }

        public event PropertyChangedEventHandler
            PropertyChanged;



        public PatientSubQueueViewModel()
        {
            
        }



        /// <summary>
        /// The id is converted before the try, so a non-numeric string throws out of this method
        /// instead of reaching the catch below.
        /// </summary>
        public async void PationtSubQueue(string Pateintid)
        {
            var PateintIDD = Convert.ToInt32(Pateintid);
            IsLoading = true;
            PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));

            try
            {
            Data = await UserHelper.sharedHelper().GetPatientQueue(PateintIDD, true);
            if (Data != null && Data.Count > 0)
            {
                i = 0;
                // The loop counts the local x down while i counts up, so every entry is visited
                // once in order; with 3 entries x goes 3,2,1 while i goes 0,1,2. The x property is
                // not touched.
                for (int x = Data.Count; x != 0; x--)
                {
                    string CaseName = Data[i].ReservationStatusNameAr;
                    // A status with no matching case leaves CaseColor unchanged; "Open" and
                    // "CheckedIn" get the same color.
                    switch (CaseName)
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
                
                        // One call is awaited per entry, one after another. WaitNo takes only the
                        // first item's WaitingNo, and it stays as it was when the result is null
                        // or empty.
                        Qwait = await UserHelper.sharedHelper().Qwaiting(Data[i].QueuID, PateintIDD, true);
                        if (Qwait != null && Qwait.Count > 0)
                            Data[i].WaitNo = Qwait[0].WaitingNo;


                    i++;
                }
                
                // Data is announced only after every entry has its color and waiting number, and
                // IsLoading is cleared after that.
                PropertyChanged(this, new PropertyChangedEventArgs("Data"));
                PropertyChanged(this, new PropertyChangedEventArgs("Qwait"));
                IsLoading = false;
                PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
            }
            else
            {

                Text = LocalQless.AlertNoAppointToday;
                IsEmpty = true;
                PropertyChanged(this, new PropertyChangedEventArgs("Text"));

                PropertyChanged(this, new PropertyChangedEventArgs("IsEmpty"));
                IsLoading = false;
                PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));

            }
            }
            catch (Exception)
            {
                // If a call fails partway, Data may already hold the new list, but no Data
                // notification is raised for it.
                IsLoading = false;
                PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
            }



        }

        public async void AllPatientSubQueue(string Pateintid)
        {
            var PateintIDD = Convert.ToInt32(Pateintid);
            IsLoading = true;
            PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));

            try
            {
            QueueData =await UserHelper.sharedHelper().AllPatientQueue(PateintIDD, true);
            if (QueueData != null && QueueData.Count > 0)
            {
                a = 0;
                // Same countdown pattern as above: y counts down while a indexes from 0 upward.
                for (int y = QueueData.Count; y != 0; y--)
                {
                    string CaseName = QueueData[a].ReservationStatusNameAr;
                    switch (CaseName)
                    {
                        case "Waiting Cofirmation":
                            QueueData[a].CaseColor = "#f7a626";
                            break;
                        case "Confirmed":
                            QueueData[a].CaseColor = "#68931b";
                            break;
                        case "Rejected":
                            QueueData[a].CaseColor = "#c91911";
                            break;
                        case "Deleted":
                            QueueData[a].CaseColor = "#9d9c9c";
                            break;
                        case "Finished":
                            QueueData[a].CaseColor = "#0d4972";
                            break;
                        case "Open":
                            QueueData[a].CaseColor = "#2299b2";
                            break;
                        case "CheckedIn":
                            QueueData[a].CaseColor = "#2299b2";
                            break;
                    }
                    a++;
                }

                // QueueData is announced once, after all colors are set.
                PropertyChanged(this, new PropertyChangedEventArgs("QueueData"));


                IsLoading = false;
                PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
            }
            else
            {
                // This branch fills TextQ and IsEmptyQ, which are separate from Text and IsEmpty,
                // so the two lists can show their empty messages independently.
                TextQ = LocalQless.AlertNoPrevAppiont;
                IsEmptyQ = true;
                PropertyChanged(this, new PropertyChangedEventArgs("TextQ"));
                PropertyChanged(this, new PropertyChangedEventArgs("IsEmptyQ"));

                IsLoading = false;
                PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));

            }
            }
            catch (Exception)
            {
                IsLoading = false;
                PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
            }



        }
    }
}
