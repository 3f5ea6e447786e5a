/*
 * Sends the entered ID number and password to UserHelper's AdmissionLogin and shows the first
 * element of the returned array as a response message. IsLoading is set to true for the duration
 * of the awaited call.
 */
using System;
using PELDADOR.Helpers;
using Microsoft.AppCenter.Crashes;
using CytaRex.Interfaces;
using CytaRex.Localization;

namespace CytaRex.ViewModels
{
    class AdmissionLoginViewModel:BaseViewModel
    {
        public event FireAlert fireAlert;
        public string ID_NUMBER { get; set; }
        public string Password { get; set; }
        public string img { get; set; }
        public bool isChecked { get; set; }
                public AdmissionLoginViewModel()
        {
            
      isChecked=false;

        }

        public async void SetAdmissionlogin()
        {
            IsLoading = true;
            bool remmberme = isChecked;
            String[] result = new string[2];
            result = await UserHelper.sharedHelper().AdmissionLogin(ID_NUMBER, Password);
            // Only result[0] reaches Showresponse; the remember-me value copied from isChecked is
            // not passed anywhere.
            Showresponse(result[0]);

            IsLoading = false;
        }

        public delegate void FireAlert(string title, string alert);
    }
}
