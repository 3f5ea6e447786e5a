/*
 * Shows a passed-in offer image on its own page, and closes the page by popping it from the Shell
 * navigation stack on a tap or a swipe.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Student
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AluminOfferImagePopup : ContentPage
    {
        public AluminOfferImagePopup(ImageSource offerImage)
        {
            try
            {
                // Tracked before the layout loads, so the view is counted even if loading throws.
                Analytics.TrackEvent("AluminOfferImagePopup-View");
                InitializeComponent();
                image.Source = offerImage;
            }
            catch (Exception exc)
            {
                // A failure here is handled rather than rethrown, so the page can still open
                // without the image set.
                ExceptionHandler.ExcCatch(exc);
            }
        }
        private async void OnTapped(object sender, EventArgs e) => await Shell.Current.Navigation.PopAsync();

        private async void OnSwiped(object sender, SwipedEventArgs e) => await Shell.Current.Navigation.PopAsync();
    }
}
