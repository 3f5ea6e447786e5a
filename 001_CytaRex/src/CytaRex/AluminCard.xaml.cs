/*
 * Page that records an analytics event when it is built, then either opens an external login page
 * in the device browser or pushes the offers page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;
using CytaRex.Forms;

namespace CytaRex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AluminCardView : ContentPage
	{
        public AluminCardView ()
		{
			InitializeComponent ();
            

            // Logged once for each constructed instance, not each time the page appears.
            Analytics.TrackEvent("AluminCard-View");
        }

        void OnButtonClicked (object sender, EventArgs args)
		{
           
			// Hands the address to the platform to open outside the app, leaving the navigation
			// stack unchanged.
			Device.OpenUri (new Uri ("http://alumnicards.university.example/Login.aspx"));
		}

        async void OnButtonClicked_offers(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new AluminOffersView());
        }
    }
}
