/*
 * Shows the PSub records returned by UserServices.GetPatientSub and opens a visits or reservation
 * page for one of them. The constructor starts PatientSub without awaiting it; PatientSub fills
 * Data and toggles the loading flag. Both commands take the tapped PSub and push a page built from
 * it onto Shell's navigation stack.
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
    class FamilyPatientViewModel : BaseViewModel
    {
        private List<PSub> _Data;
        private bool _LoadingFrameVisable;

        public List<PSub> Data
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

        public ICommand VisitPageCommand { get; set; }
        public ICommand ReservationPageCommand { get; set; }

        public FamilyPatientViewModel()
        {
            try
            {
                
                PatientSub();
                // Command<PSub> passes its parameter as a PSub. A null parameter makes the
                // PatientID check throw, which the catch in the method reports.
                VisitPageCommand = new Command<PSub>(VisitsPage);
                ReservationPageCommand = new Command<PSub>(ReservationPage);

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        public async void PatientSub()
        {
            try
            {
                LoadingFrameVisable = true;
                Data = await UserServices.sharedHelper().GetPatientSub(true);
                LoadingFrameVisable = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        async void VisitsPage(PSub obj)
        {
            try
            {
                // PatientID 0 is treated as an unusable record: nothing is pushed, and an error
                // alert with a fixed Arabic message is shown instead. The page receives the PSub
                // object directly rather than through a route string.
                if (obj.PatientID != 0)
                {
                    await Shell.Current.Navigation.PushAsync(new FamilyVisitsView(obj));
                    return;
                }
                await Application.Current.MainPage.DisplayAlert("Error", "الرجاء المحاولة مرة اخرى", "Ok");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        async void ReservationPage(PSub obj)
        {
            try
            {
                // Applies the same zero-ID rule as VisitsPage, but pushes FamilyReservationView
                // instead.
                if (obj.PatientID != 0)
                {
                    await Shell.Current.Navigation.PushAsync(new FamilyReservationView(obj));
                    return;
                }
                await Application.Current.MainPage.DisplayAlert("Error", "الرجاء المحاولة مرة اخرى", "Ok");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
