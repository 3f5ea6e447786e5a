/*
 * Drives the clinics page: it shows whether the user has a patient file, lists the reservation
 * queue and navigates to the clinic sub-pages. The constructor starts PatientInfo without awaiting
 * it. PatientInfo asks UserServices whether a file exists and switches between the Visable and
 * VisableEmpty panels. Only when a file exists does it start PationtQueue, which loads the queue,
 * colours each row by status and fetches a waiting number for each row. The four commands navigate
 * to Clinics routes that AppShellViewModel registers.
 */
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using CytaRex.Views.Common;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Common
{
    class ClinicsViewModel : BaseViewModel
    {
        private List<Queue> _Data;
        private bool _fileinfo;
        private bool _NoFile;
        private List<Qwaiting> _Qwait;
        private bool _Visable;
        private bool _VisableEmpty;
        private bool _LoadingFrameVisable;

        /// <summary>
        /// The setter notifies even when the same list is assigned again, and so do the other
        /// properties of this class.
        /// </summary>
        public List<Queue> Data
        {
            get
            {
                return _Data;
            }
            set
            {
                _Data = value;
                OnPropertyChanged("Data");
            }


        }

        /// <summary>
        /// Holds the result of CPatientInfo and decides which of the two panels is visible.
        /// </summary>
        public bool fileinfo
        {
            get
            {
                return _fileinfo;
            }
            set
            {
                _fileinfo = value;
                OnPropertyChanged("fileinfo");
            }
        }

        public bool NoFile
        {
            get
            {
                return _NoFile;
            }
            set
            {
                _NoFile = value;
                OnPropertyChanged("NoFile");
            }
        }
        /// <summary>
        /// Index into Data used by PationtQueue. It is a public property that keeps its value
        /// between calls and is reset at the start of each queue load.
        /// </summary>
        public int i {get;set; } 
        public string userID {get; set; }



        public List<Qwaiting> Qwait
        {
            get
            {
                return _Qwait;
            }
            set
            {
                _Qwait = value;
                OnPropertyChanged("Qwait");
            }
        }

        public bool Visable
        {
            get
            {
                return _Visable;
            }
            set
            {
                _Visable = value;
                OnPropertyChanged("Visable");
            }
        }
        public bool VisableEmpty
        {
            get
            {
                return _VisableEmpty;
            }
            set
            {
                _VisableEmpty = value;
                OnPropertyChanged("VisableEmpty");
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

        public ICommand ReservationPageCommand { get; set; }
        public ICommand VisitsPageCommand { get; set; }
        public ICommand MyReservationPageCommand { get; set; }
        public ICommand FamilyPatientPageCommand { get; set; }

        /// <summary>
        /// PatientInfo starts first and runs until its first await. The commands are assigned
        /// afterwards, still within the constructor.
        /// </summary>
        public ClinicsViewModel()
        {
            try
            {
                PatientInfo();
                ReservationPageCommand = new Command(ReservationPage);
                VisitsPageCommand = new Command(VisitsPage);
                MyReservationPageCommand = new Command(MyReservationPage);
                FamilyPatientPageCommand = new Command(FamilyPatientPage);
            }catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        public async void PatientInfo()
        {
            try
            {
                LoadingFrameVisable = true;
                fileinfo = await UserServices.sharedHelper().CPatientInfo();
                // Exactly one of Visable and VisableEmpty is true after this branch, and the queue
                // is only requested when a file exists.
                if (fileinfo == false)
                {
                    Visable = false;
                    VisableEmpty = true;
                }
                else
                {
                    VisableEmpty = false;
                    Visable = true;
                    PationtQueue();
                }
                LoadingFrameVisable = false;
            }catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        public async void PationtQueue()
        {
            try
            {
                LoadingFrameVisable = true;
                // The queue replaces Data wholesale. A null or empty reply skips the colouring
                // loop entirely.
                Data = await UserServices.sharedHelper().GetPatientQueue(-1, true);
                if ((Data != null) && (Data.Count > 0))
                {
                    // i indexes Data, while x only counts down from Data.Count to zero. For
                    // example, with three rows x goes 3, 2, 1 while i goes 0, 1, 2, and i ends at
                    // 3.
                    i = 0;
                    for (int x = Data.Count; x !=0; x--)
                    {
                        var y = Data[i].ReservationStatusNameEn;
                        // Matches exact English status names. Both waiting states share one
                        // colour, as do Open and CheckedIn, and a null or unrecognised name falls
                        // to the default colour.
                        switch (y)
                        {
                            case "Waiting Patient Cofirmation": Data[i].CaseColor = "#f7a626";  break;
                            case "Waiting Cofirmation": Data[i].CaseColor = "#f7a626"; break;
                            case "Confirmed": Data[i].CaseColor = "#68931b"; break;
                            case "Rejected": Data[i].CaseColor = "#c91911"; break;
                            case "Deleted": Data[i].CaseColor = "#9d9c9c"; break;
                            case "Finished": Data[i].CaseColor = "#0d4972"; break;
                            case "Open": Data[i].CaseColor = "#2299b2"; break;
                            case "CheckedIn": Data[i].CaseColor = "#2299b2"; break;
                            default: Data[i].CaseColor = "#848a20"; break;
                        }
                        // One waiting-list request per queue row; only the first result's number
                        // is used, so an empty reply leaves the row without a waiting number.
                        Qwait = await UserServices.sharedHelper().Qwaiting(Data[i].QueuID, -1, true);
                        if (Qwait != null && Qwait.Count > 0)
                            Data[i].WaitNo = Qwait[0].WaitingNo;
                        // This advances the row index; x is decremented by the loop header.
                        i++;

                    }
                }
                LoadingFrameVisable = false;
            }catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        async void ReservationPage()
        {
            try
            {
                // Uses the route string registered in AppShellViewModel's constructor, as do the
                // three navigation methods below.
                await Shell.Current.GoToAsync("Clinics/Reservation");
            }catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        async void VisitsPage()
        {
            try
            {
                await Shell.Current.GoToAsync("Clinics/Visits");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        async void MyReservationPage()
        {
            try
            {
                await Shell.Current.GoToAsync("Clinics/MyReservation");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        
        async void FamilyPatientPage()
        {
            try
            {
                await Shell.Current.GoToAsync("Clinics/Family");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
