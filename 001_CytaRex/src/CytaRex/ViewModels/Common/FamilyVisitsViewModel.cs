/*
 * Loads a patient's visit list for the family screens. PationtSubVisite shows the loading frame,
 * asks UserServices for the visits of the given patient and publishes them through Data. A finally
 * block hides the frame again whether or not the call succeeds.
 */
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Common
{
    class FamilyVisitsViewModel : BaseViewModel
    {
        private List<VisitsData> _Data;
        private bool _LoadingFrameVisable;
        public List<VisitsData> Data
        {
            get { return _Data; }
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
        public FamilyVisitsViewModel()
        {
        }

        /// <summary>
        /// Async void, so callers cannot await it; they observe the result through the Data
        /// notification.
        /// </summary>
        public async void PationtSubVisite(PSub Pateintid)
        {
            try
            {
                LoadingFrameVisable = true;
                Data = await UserServices.sharedHelper().GetPatientVisits(Pateintid.PatientID, true);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
            finally
            {
                LoadingFrameVisable = false;
            }
        }
    }
}
