/*
 * Gathers what the admission confirmation screen shows when the view model is created: admission
 * data, choices, files, whether confirmation is allowed, and the confirmation messages and
 * duration, each fetched in turn from the shared user helper. The file list is rewritten in place
 * into display text, and the confirm action's visibility comes from the first value of the
 * can-confirm answer. Bindings are notified in one batch after loading ends, whether or not a
 * fetch failed. DoConfirm submits the confirmation and shows a localized alert for the outcome.
 */
#region Using Directives

using System.Collections.Generic;


using CytaRex.Localization;
using CytaRex.Models;

using Newtonsoft.Json;

using System;



using System.ComponentModel;
using Xamarin.Forms.Internals;
using Xamarin.Forms;
using CytaRex.Views;
using System.Runtime.CompilerServices;

#endregion
namespace CytaRex.ViewModels
{
    class AdmissionConfirmationVM: BaseViewModel, INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;


        public  AdmissionConfirmationVM()
        {
            // Starts loading without awaiting, so the constructor returns while the fetches are
            // still running.
            GetAdmissionData();


        }
        public List<AdmissionData> AdmissionData
        {
            get;
            set;
        }

        public List<AdmissionChoices> AdmissionChoices
        {
            get;
            set;
        }

        public List<AdmissionFiles> AdmissionFiles
        {
            get;
            set;
        }
        /// <summary>
        /// Raw can-confirm answer; only its first element is read, and "0" hides the confirm
        /// action.
        /// </summary>
        public string[] CanConfirm
        {
            get;
            set;
        }
        public bool isConfirmVisible
        {
            get;
            set;
        }

        public string[] DoConfirmResponse
        {
            get;
            set;
        }

        public List<AdmissionConfirmationMsg> ConfirmationMsg
        {
            get;
            set;
        }

        public string ConfirmationDuration
        {
            get;
            set;
        }

        public string ConfirmationMsg1
        {
            get;
            set;
        }
        public string ConfirmationMsg2
        {
            get;
            set;
        }



        public async void GetAdmissionData()
        {
            IsLoading = true;
            try
            {
                AdmissionData = await UserHelper.sharedHelper().GetAllAdmissionData();
                AdmissionChoices = await UserHelper.sharedHelper().GetAdmissionChoices();
                AdmissionFiles = await UserHelper.sharedHelper().GetAdmissionFiles();
            

                // Valid is overwritten with the localized uploaded or not-uploaded label, so after
                // loading it holds display text rather than "True" or "False".
                foreach (AdmissionFiles item in AdmissionFiles)
                {
                    if (item.Valid == "True") { item.Valid = LocalAdmissionConfirmation.AlertUploded; }
                    else { item.Valid = LocalAdmissionConfirmation.AlertNotUploaded; }

                    // Required files get a trailing " * " marker appended to their name.
                    if (item.FileNamRequired == "True") { item.FileName = item.FileName+" * "; }
                

                }

                CanConfirm = await UserHelper.sharedHelper().AdmissionCanConfirm();
                if (CanConfirm[0] == "0") { isConfirmVisible = false; }
                else { isConfirmVisible = true; }

                ConfirmationMsg = await UserHelper.sharedHelper().GetAdmissionConfiramtionMsg();
                // Only the first message entry is shown.
                ConfirmationMsg1 = ConfirmationMsg[0].Msg1;
                ConfirmationMsg2 = ConfirmationMsg[0].Msg2;

                ConfirmationDuration = await UserHelper.sharedHelper().GetAdmissionConfiramtionDuration();
            }
            catch (Exception e)
            {
                // A failure anywhere in the chain is reported to App Center and skips the
                // remaining fetches; properties already set keep their values.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
            }

            IsLoading = false;
            // These run after the try block, so the loading indicator is cleared and bindings
            // refresh even when a fetch threw.
            PropertyChanged(this, new PropertyChangedEventArgs("AdmissionData"));
            PropertyChanged(this, new PropertyChangedEventArgs("AdmissionChoices"));
            PropertyChanged(this, new PropertyChangedEventArgs("AdmissionFiles"));
            PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
            PropertyChanged(this, new PropertyChangedEventArgs("ConfirmationMsg1"));
            PropertyChanged(this, new PropertyChangedEventArgs("ConfirmationMsg2"));
            PropertyChanged(this, new PropertyChangedEventArgs("ConfirmationDuration"));
            PropertyChanged(this, new PropertyChangedEventArgs("isConfirmVisible"));



        }
        public async void DoConfirm()
        {
            DoConfirmResponse = await UserHelper.sharedHelper().AdmissionDoConfirm();

            // A first element of "0" means the confirmation was not accepted; any other value is
            // shown as confirmed.
            if (DoConfirmResponse[0] == "0")
            {
                 Showresponse(LocalAdmissionConfirmation.AlertNotComfirmed);
            }
            else
            {
                Showresponse(LocalAdmissionConfirmation.AlertComfirm);
            }

        }


        }
}
