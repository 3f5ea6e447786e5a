/*
 * Takes a position and address, and on a tap opens the device's maps app at that position with
 * driving directions, then pops this page off the Shell stack; failures go to
 * ExceptionHandler.ExcCatch.
 */
using CytaRex.Services.Common;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Public {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PELDADORMapPopUpView : ContentPage {
        Position DesiredPostion;
        string Address;
        /// <summary>
        /// The fields are stored before InitializeComponent, so the tap handler has them once the
        /// page exists.
        /// </summary>
        public PELDADORMapPopUpView(Position position,string address) {
            try {
                DesiredPostion = position;
                Address = address;
                InitializeComponent();
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("PELDADORMapPopUpView-View", null);
            } catch (Exception ex) {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        async void TapGestureRecognizer_Tapped(object sender, EventArgs e) {
            try {
                var options = new MapLaunchOptions { Name = Address, NavigationMode = NavigationMode.Driving };
                await Xamarin.Essentials.Map.OpenAsync(DesiredPostion.Latitude, DesiredPostion.Longitude, options);
                try {
                    // Runs only after OpenAsync completes; its own catch reports a navigation
                    // failure apart from a map-launch failure.
                    await Shell.Current.Navigation.PopAsync(true);
                } catch (Exception ex) {
                    ExceptionHandler.ExcCatch(ex);
                }
            } catch (Exception ex) {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
