/*
 * Shows a page with no navigation bar while the device is offline, and closes it once the
 * connection is back. While the page is visible it listens for connectivity changes. When a
 * connection is reported, or already exists when the page appears, it pops itself off the modal
 * stack and then configures the application user. Exceptions from either step go to App Center.
 */
using System;
using Microsoft.AppCenter.Crashes;
using CytaRex.Interfaces;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetConnectionView : ContentPage
    {

        public IDefaultsInterface _defaultsInterface;

        public NoInternetConnectionView()
        {
            NavigationPage.SetHasNavigationBar(this, false);

             InitializeComponent();

            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;

        }

        async void Current_ConnectivityChanged(object sender, Plugin.Connectivity.Abstractions.ConnectivityChangedEventArgs e)
        {
            if (e.IsConnected == true)
            {
                try
                {
                    await this.Navigation.PopModalAsync();
                    await UserHelper.sharedHelper().configureApplicationUser(UserHelper.sharedInterface);
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // Removing first leaves exactly one subscription. The constructor has already
            // subscribed, so adding again without removing would make each change fire the handler
            // twice.
            CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;

            // Catches a connection restored before the page appeared, because no change event
            // would fire for it.
            if (CrossConnectivity.Current.IsConnected == true)
            {
                try
                {
                    // The pop comes first, so if it throws, user configuration is skipped.
                    await this.Navigation.PopModalAsync();
                    await UserHelper.sharedHelper().configureApplicationUser(UserHelper.sharedInterface);
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            }
        }

        protected override void OnDisappearing()
        {
            // Unsubscribing stops a hidden page from reacting to later connectivity changes.
            CrossConnectivity.Current.ConnectivityChanged -= Current_ConnectivityChanged;

            base.OnDisappearing();
        }
    }
}
