/*
 * Loads a patient's queue reservations for the family screens and prepares each entry for display.
 * PationtSubQueue fetches the patient's queue list, gives each entry a colour string based on its
 * English status name, and then asks the service for that queue's waiting list to copy a waiting
 * number onto the entry. AllPatientSubQueue fetches the full reservation list instead, applies the
 * same status-to-colour mapping, and rewrites each start time as a short time string. Both set
 * LoadingFrameVisable to true before the first service call and back to false after the loop.
 * Bindings see new results through the change notifications raised by the Data, QueueData and
 * Qwait setters.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using CytaRex.Models.Common;
using CytaRex.Services.Common;

namespace CytaRex.ViewModels.Common
{
    class FamilyReservationViewModel : BaseViewModel
    {
        List<Queue> _Data;
        List<Queue> _QueueData;
        List<Qwaiting> _Qwait;
        bool _LoadingFrameVisable;
        /// <summary>
        /// Replacing the list raises "Data", so the view rebinds. The colour and waiting-number
        /// edits in PationtSubQueue happen after this assignment, on items the list already holds.
        /// </summary>
        public List<Queue> Data
        {
            get { return _Data; }
            set
            {
                _Data = value;
                OnPropertyChanged("Data");
            }
        }
        public List<Queue> QueueData
        {
            get { return _QueueData; }
            set
            {
                _QueueData = value;
                OnPropertyChanged("QueueData");
            }
        }
        /// <summary>
        /// Index of the current entry in PationtSubQueue's loop. It counts up from 0 while the
        /// local x counts down from Data.Count, so every entry is visited once, in order.
        /// </summary>
        public int i { get; set; }
        /// <summary>
        /// Same role as i, but for QueueData in AllPatientSubQueue.
        /// </summary>
        public int a { get; set; }

        public string userID { get; set; }
        /// <summary>
        /// Each loop step in PationtSubQueue overwrites this. After the loop it holds only the
        /// waiting list fetched for the last entry.
        /// </summary>
        public List<Qwaiting> Qwait
        {
            get { return _Qwait; }
            set
            {
                _Qwait = value;
                OnPropertyChanged("Qwait");
            }
        }

        public bool LoadingFrameVisable
        {
            get
            {
                return _LoadingFrameVisable;
            }
            set
            {
                _LoadingFrameVisable = value;
                OnPropertyChanged("LoadingFrameVisable");
            }
        }
        public FamilyReservationViewModel()
        {
        }

        /// <summary>
        /// The method is async void, so callers cannot await it. They see the outcome only through
        /// the Data, Qwait and LoadingFrameVisable notifications.
        /// </summary>
        public async void PationtSubQueue(PSub ID)
        {
            try
            {
                LoadingFrameVisable = true;
                Data = await UserServices.sharedHelper().GetPatientQueue(ID.PatientID, true);
                if (Data != null && Data.Count > 0)
                {
                    i = 0;
                    // x is only a countdown, and i does the indexing. With 3 entries, x takes 3,
                    // 2, 1 while i reads entries 0, 1, 2.
                    for (int x = Data.Count; x != 0; x--)
                    {
                        // Matching is exact and case-sensitive. Any status not listed here,
                        // including null, falls to the default colour.
                        switch (Data[i].ReservationStatusNameEn)
                        {
                            // Both waiting labels share one colour.
                            case "Waiting Cofirmation":
                            case "Waiting Patient Cofirmation":
                                {
                                    Data[i].CaseColor = "#f7a626";
                                    break;
                                }
                            case "Confirmed":
                                {
                                    Data[i].CaseColor = "#68931b";
                                    break;
                                }
                            case "Rejected":
                                {
                                    Data[i].CaseColor = "#c91911";
                                    break;
                                }
                            case "Deleted":
                                {
                                    Data[i].CaseColor = "#9d9c9c";
                                    break;
                                }
                            case "Finished":
                                {
                                    Data[i].CaseColor = "#0d4972";
                                    break;
                                }
                            // "Open" and "CheckedIn" are given the same colour.
                            case "Open":
                                {
                                    Data[i].CaseColor = "#2299b2";
                                    break;
                                }
                            case "CheckedIn":
                                {
                                    Data[i].CaseColor = "#2299b2";
                                    break;
                                }
                            default:
                                {
                                    Data[i].CaseColor = "#848a20";
                                    break;
                                }
                        }
                        // One extra awaited request is made per entry, one after another. A list
                        // of N entries therefore costs N waiting-list calls after the list
                        // request.
                        Qwait = await UserServices.sharedHelper().Qwaiting(Data[i].QueuID, ID.PatientID, true);
                        // Only the first waiting record's WaitingNo is used. If the response is
                        // null or empty, WaitNo keeps the value that came with the queue list.
                        if (Qwait != null && Qwait.Count > 0)
                            Data[i].WaitNo = Qwait[0].WaitingNo;
                        i++;
                    }
                }
                LoadingFrameVisable = false;
            }
            catch (Exception ex)
            {
                // The exception goes to ExceptionHandler and is not rethrown. Entries already
                // processed keep their new values.
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Async void like PationtSubQueue; its results arrive through the QueueData notification.
        /// </summary>
        public async void AllPatientSubQueue(PSub ID)
        {
            try
            {
                LoadingFrameVisable = true;
                QueueData = await UserServices.sharedHelper().AllPatientQueue(ID.PatientID, true);
                if (QueueData!=null && QueueData.Count > 0)
                {
                    a = 0;
                    for (int x = QueueData.Count; x != 0; x--)
                    {
                        switch (QueueData[a].ReservationStatusNameEn)
                        {
                            case "Waiting Patient Cofirmation":
                            case "Waiting Cofirmation":
                                {
                                    QueueData[a].CaseColor = "#f7a626";
                                    break;
                                }
                            case "Confirmed":
                                {
                                    QueueData[a].CaseColor = "#68931b";
                                    break;
                                }
                            case "Rejected":
                                {
                                    QueueData[a].CaseColor = "#c91911";
                                    break;
                                }
                            case "Deleted":
                                {
                                    QueueData[a].CaseColor = "#9d9c9c";
                                    break;
                                }
                            case "Finished":
                                {
                                    QueueData[a].CaseColor = "#0d4972";
                                    break;
                                }
                            case "Open":
                                {
                                    QueueData[a].CaseColor = "#2299b2";
                                    break;
                                }
                            case "CheckedIn":
                                {
                                    QueueData[a].CaseColor = "#2299b2";
                                    break;
                                }
                            default:
                                {
                                    QueueData[a].CaseColor = "#848a20";
                                    break;
                                }
                        }
                        // The stored text is parsed with the invariant culture and written back
                        // with the "t" pattern, which uses the current culture's short time. For
                        // example, "14:30:00" becomes "14:30" or "2:30 PM" depending on the device
                        // culture. An unparsable value throws, and the catch below stops the loop,
                        // leaving later entries unformatted.
                        QueueData[a].ReservationStartTime = DateTime.Parse(QueueData[a].ReservationStartTime,
                                           System.Globalization.CultureInfo.InvariantCulture).ToString("t");
                        a++;
                    }
                }
                LoadingFrameVisable = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
