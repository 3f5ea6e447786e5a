/*
 * Loads the patient visit list into Data on construction and shows a loading frame while the
 * request runs. The constructor starts PationtVisite without awaiting it, so Data stays empty
 * until the service call completes and raises its change.
 */
using CytaRex.ViewModels;
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using CytaRex.Views;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Timers;
using CytaRex.Views.Common;
using CytaRex.ViewModels.Common;

namespace CytaRex.ViewModels.Common
{
    class VisitsViewModel : BaseViewModel
    {

        private List<VisitsData> _Data;
        public List<VisitsData> Data
        {
            get => _Data;
            set
            {
                _Data = value;
                OnPropertyChanged("Data");
            }
        }


        private bool _LoadingFrameVisable;
        public bool LoadingFrameVisable
        {
            get => _LoadingFrameVisable;
            set
            {
                _LoadingFrameVisable = value;
                OnPropertyChanged("LoadingFrameVisable");
            }
        }

        public VisitsViewModel()
        {
            try
            {
                // PationtVisite is async void and not awaited, so failures after its first await
                // are caught inside it, not by this catch.
                PationtVisite();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Shows the frame, fetches the visits with the arguments -1 and true, and hides the frame
        /// again when the fetch completes or fails.
        /// </summary>
        public async void PationtVisite()
        {
            try
            {
                LoadingFrameVisable = true;
                // If this throws, the catch resets LoadingFrameVisable.
                Data = await UserServices.sharedHelper().GetPatientVisits(-1, true);
                LoadingFrameVisable = false;
            }
            catch (Exception e)
            {
                LoadingFrameVisable = false;
                ExceptionHandler.ExcCatch(e);
            }
        }
    }
}
