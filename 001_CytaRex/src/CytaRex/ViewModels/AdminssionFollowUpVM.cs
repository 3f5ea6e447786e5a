/*
 * Loads the admission follow-up steps from the shared user helper when the view model is built,
 * flags each step as done or pending for display, and then tells bindings that the list and
 * loading flag changed.
 */
using CytaRex.Models;
using CytaRex.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CytaRex.ViewModels
{
    class AdminssionFollowUpVM: BaseViewModel, INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;
        public  AdminssionFollowUpVM()
        {
            GetAdmissionSteps();

        }
        public List<AdmissionFollowupSteps> steps
        {
            get;
            set;
        }
        public async void GetAdmissionSteps()
        {
            IsLoading = true;

            steps = await UserHelper.sharedHelper().AdmissionFollowUp();
            foreach (AdmissionFollowupSteps model in steps)
            {
                // Only an exact, case-sensitive "Done" counts as finished; any other status shows
                // the step as text instead of the done mark.
                if (model.STATUS == "Done" )
                {
                    model.IsDone = true;
                    model.IsText = false;
                }
                else
                {
                    model.IsDone = false;
                    model.IsText = true;
                }
            }
            IsLoading = false;
            // The auto-properties raise no change events, so the view sees the new list only after
            // these explicit notifications.
            PropertyChanged(this, new PropertyChangedEventArgs("steps"));
            PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
           
        }


        
    }
}
