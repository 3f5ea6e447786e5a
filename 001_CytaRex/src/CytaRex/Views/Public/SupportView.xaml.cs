/*
 * Backs the support screen. The constructor builds the page, binds it to a new SupportViewModel
 * and logs a view event. The click handlers log social-link events and hand fixed web or telephone
 * URIs to the platform to open. Errors during construction go to ExceptionHandler instead of
 * propagating.
 */
using CytaRex.Localization.Public;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Public;
using Microsoft.AppCenter.Analytics;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Public
{


    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SupportView : BaseView
    {
        /// <summary>
        /// Created once in the constructor and used as the binding context. It stays null if
        /// InitializeComponent throws.
        /// </summary>
        ViewModels.Public.SupportViewModel supportVM;

        public SupportView()
        {
            try
            {
                InitializeComponent();
                supportVM = new ViewModels.Public.SupportViewModel();
                this.BindingContext = supportVM;
                Analytics.TrackEvent("SupportView-View", null);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        private void FacebookClicked(object sender, EventArgs args)
        {
            // Logs the click before handing the page address to the device to open.
            Analytics.TrackEvent("Facebook_Action", null);
            Device.OpenUri(new Uri("http://www.facebook.com/SampleCampusPage"));
        }

        private void TwitterClicked(object sender, EventArgs args)
        {
            Analytics.TrackEvent("Twitter_Action", null);
            Device.OpenUri(new Uri("https://twitter.com/samplecampusweb"));
        }

        private void callEmergencyBtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The tel scheme asks the platform dialer to open with this number. The call is
                // started and not awaited.
                Launcher.OpenAsync(new Uri("tel://0120000000"));
            }
            catch (Exception er)
            {
                ExceptionHandler.ExcCatch(er);
            }
        }

        private void callBtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                Launcher.OpenAsync(new Uri("tel://8000000000"));
            }
            catch (Exception er)
            {
                ExceptionHandler.ExcCatch(er);
            }
        }
    }
}
