/*
 * Opens a PDF document in the system browser when the view is constructed and records an analytics
 * event for the visit.
 */
using Microsoft.AppCenter.Analytics;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Public
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentRightsView : BaseView
    {
        public StudentRightsView()
        {
            InitializeComponent();
            // Not awaited, so the event below is logged while the launch may still be pending.
            OpenBrowser();
            Analytics.TrackEvent("StudentRight-View");
        }

        public async Task OpenBrowser()
        {
            // Launch failures are swallowed; the view stays shown with no error.
            try
            {
                await Browser.OpenAsync("https://studentaffairs.university.example/Files/211/Files/159849_%D8%AD%D9%82%D9%88%D9%82%20%D9%88%D9%88%D8%A7%D8%AC%D8%A8%D8%A7%D8%AA%20%D8%A7%D9%84%D8%B7%D8%A7%D9%84%D8%A8.pdf", BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception)
            {
                // An unexpected error occured.

            }
        }

    }
}
