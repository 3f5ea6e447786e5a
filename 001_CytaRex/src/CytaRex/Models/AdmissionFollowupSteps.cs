using Xamarin.Forms;
using CytaRex.Models;
using CytaRex.Localization;
using PELDADOR.Helpers;

namespace CytaRex.Models
{
    /// <summary>
    /// One step of an admission follow-up, with flags telling the view whether to show the done
    /// image or the text.
    /// </summary>
    public class AdmissionFollowupSteps
    {
        //Properties

        public string REGISTER_PROCESS_STEPS_NAME { get; set; }//Step Name
        public string RESPONSIBLE_PERSON_ACTION { get; set; }//Resposible commitee
        public string STATUS { get; set; }//final status
        public string STATUS_TYPE { get; set; }//Final approve
        public bool IsDone { get; set; }//check image
        public bool IsText { get; set; }//show text
	}
}
