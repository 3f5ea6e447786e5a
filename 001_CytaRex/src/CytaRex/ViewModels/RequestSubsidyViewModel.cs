/*
 * Holds a subsidy request's type and reason and sends both through the shared student services
 * helper. A first reply element of "0" shows the service message from the second element;
 * otherwise a localized submitted alert appears.
 */
using CytaRex.Localization;
using PELDADOR.Helpers;
using PELDADOR.Models;
using System;

namespace CytaRex.ViewModels
{
    public class RequestSubsidyViewModel : BaseViewModel
    {
        public string SubsidyType { get; set; }

        public string SubsidyReason { get; set; }

        public string SubsidyStatus { get; set; }

        public RequestSubsidyViewModel()
        {
            SubsidyStatus = "test";
        }
        public void setSubsidyType(string type)
        {
            SubsidyType = type;
        }
        public async void RequestSubsidy()
        {
            var returned = await StudentServicesHelper.sharedHelper().RequestSubsidy(SubsidyType, SubsidyReason);
            if (returned[0] == "0")
            {
                Showresponse(returned[1]);
            }
            else
            {
                Showresponse(Messages1.AlertSubmitted);
            }
        }
    }
}
