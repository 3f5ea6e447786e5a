/*
 * Sends a loan request for the given amount and shows the reply: a first element of "0" shows the
 * service message held in the second element, otherwise the localized confirmation.
 */
using System;
using CytaRex.Localization;
using PELDADOR.Helpers;

namespace CytaRex.ViewModels
{
    class LoanRequestViewModel : BaseViewModel
    {
        public int LoanAmount { get; set; }
        public async void setloanrequestM(int LoanAmount)
        {
            var returned = await StudentServicesHelper.sharedHelper().setloanrequest(LoanAmount);
            if (returned[0] == "0")
            {
                Showresponse(returned[1]);
            }
            else
            {
                Showresponse(LocalLoanRequestView.AlertComfirmation);
            }
        }
    }
}
