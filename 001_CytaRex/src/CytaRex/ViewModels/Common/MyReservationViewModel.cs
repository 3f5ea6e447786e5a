/*
 * Loads the reservation list that AllPatientQueue returns for patient ID -1 and prepares it for
 * display. GetAllPationtQueue gives each entry a colour string from its English status name and
 * rewrites its start time as a short time. It then hides the loading frame after the try/catch, so
 * the frame clears after both success and a caught failure.
 */
using System;
using System.Collections.Generic;
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Common
{
    class MyReservationViewModel : BaseViewModel
    {
        List<Queue> _Data;
        public List<Queue> Data
        {
            get { return _Data; }
            set
            {
                _Data = value;
                OnPropertyChanged("Data");
            }
        }
        /// <summary>
        /// Index of the current entry; it counts up from 0 while the loop counter x counts down
        /// from Data.Count.
        /// </summary>
        public int i { get; set; }
        bool _LoadingFrameVisable;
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
        public MyReservationViewModel()
        {
        }

        /// <summary>
        /// Async void, so callers cannot await it; the view receives results through the Data
        /// notification.
        /// </summary>
        public async void GetAllPationtQueue()
        {
            try
            {
                LoadingFrameVisable = true;
                Data = await UserServices.sharedHelper().AllPatientQueue(-1, true);
                if (Data != null && Data.Count > 0)
                {
                    i = 0;
                    // With 3 entries, x takes 3, 2, 1 while i reads entries 0, 1, 2.
                    for (int x = Data.Count; x != 0; x--)
                    {
                        // Exact, case-sensitive match. Unlisted or null statuses get the default
                        // colour, and "Open" and "CheckedIn" share one colour.
                        switch (Data[i].ReservationStatusNameEn)
                        {
                            case "Waiting Patient Cofirmation":
                            case "Waiting Cofirmation":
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
                        // Parsed with the invariant culture and written with the current culture's
                        // short time pattern. For example, "09:05:00" shows as "09:05" or "9:05
                        // AM". An unparsable value throws, and the loop stops at that entry.
                        Data[i].ReservationStartTime = DateTime.Parse(Data[i].ReservationStartTime,
                                          System.Globalization.CultureInfo.InvariantCulture).ToString("t");
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
            // Placed after the catch so the frame is hidden even when loading fails.
            LoadingFrameVisable = false;
        }
    }
}
