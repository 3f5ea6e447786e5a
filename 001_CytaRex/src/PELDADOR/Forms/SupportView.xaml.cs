/*
 * Runs the support page bound to a SupportViewModel. Tap handlers send messages through the view
 * model, show or hide three overlays (PhonePopup, EmergencyPopup, UniversityContact), and place
 * calls through an ICallInterface passed in. Only the parameterless constructor logs the page-view
 * event, and only the constructor that takes an ICallInterface can place calls.
 */
using System;

using Xamarin.Forms;


using Microsoft.AppCenter.Analytics;
using CytaRex;
namespace PELDADOR.Forms
{
    public partial class SupportView : ContentPage
    {
        SupportViewModel ViewModel;
        ICallInterface callInterface;
        public SupportView()
        {
            InitializeComponent();

            Analytics.TrackEvent("SupportAndCommunication-View");
            ViewModel = new SupportViewModel();
            BindingContext = ViewModel;
            bindViewModel();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one tracks no page-view analytics event.
        /// </summary>
        public SupportView(ICallInterface callInterface)
        {
            InitializeComponent();
            this.callInterface = callInterface;
            ViewModel = new SupportViewModel();
            BindingContext = ViewModel;
            bindViewModel();
        }


        /// <summary>
        /// Each constructor calls this once, after ViewModel is created. Subscribing again would
        /// show every alert twice.
        /// </summary>
        private void bindViewModel()
        {
            ViewModel.fireAlert += (title, alert) =>
            {
                DisplayAlert(title, alert, CytaRex.Localization.Messages.Cancel);
            };

        }


        void SendBtn_OnTapped(object sender, EventArgs e)
        {
            ViewModel.sendMessage();
        }

        void Call_OnTapped(object sender, EventArgs e)
        {
            // This only opens the overlay. The call is placed later by phoneCall_OnTapped.
            PhonePopup.IsVisible = true;
        }



        void Emergency_OnTapped(object sender, EventArgs e)
        {
            EmergencyPopup.IsVisible = true;
        }

        void Info_OnTapped(object sender, EventArgs e)
        {
            Analytics.TrackEvent("Support-View-Info-Action");
            UniversityContact.IsVisible = true;
        }


        /// <summary>
        /// All three overlays are hidden, whichever one is open.
        /// </summary>
        void CancelBtn_OnTapped(object sender, EventArgs e)
        {
            UniversityContact.IsVisible = false;
            EmergencyPopup.IsVisible = false;
            PhonePopup.IsVisible = false;
        }

        /// <summary>
        /// When the page was built without a call interface, the tap only closes the popup: no
        /// event is tracked and no call is made.
        /// </summary>
        void EmergencyCall_OnTapped(object sender, EventArgs e)
        {
            if (callInterface != null)
            {
                Analytics.TrackEvent("Support-View-CallEmergency-Action");
                callInterface.callNumber("0105550100");
            }
            EmergencyPopup.IsVisible = false;
        }

        /// <summary>
        /// This follows the emergency handler: it tracks and dials only when callInterface is set,
        /// and it always closes PhonePopup.
        /// </summary>
        void phoneCall_OnTapped(object sender, EventArgs e)
        {
            if (callInterface != null)
            {
                Analytics.TrackEvent("Support-View-CallNumber-Action");
                callInterface.callNumber("8005550100");
            }
            PhonePopup.IsVisible = false;
        }

    }
}
