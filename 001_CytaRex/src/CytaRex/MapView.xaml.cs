/*
 * Embeds a fixed online map in a web view and shows a loading overlay while each navigation is in
 * progress. A tap handler opens the same map address outside the page.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex
{
    public partial class MapView : ContentPage
    {
        public MapView()
        {
            InitializeComponent();
            // An analytics event is recorded every time this page is constructed.
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Map-View");

            Browser.Source = "https://www.google.com/maps/d/u/0/viewer?iwloc=lyrftr:msid:201247577675916198390.00049d5876a1c223ad8a9,00049efa7f9ed3c5a9c75,,,0,-31&msa=0&mid=zmTfx_q39WkA.koePdnzb1fk4";
        }

        private void webOnNavigating(object sender, WebNavigatingEventArgs e)
        {
            // The overlay is shown for every navigation the web view starts, including links
            // followed inside the map.
            LoadingPopUp.IsVisible = true;
        }

        private void webOnEndNavigating(object sender, WebNavigatedEventArgs e)
        {
            // Hides the overlay when navigation finishes, whether it succeeded or failed.
            LoadingPopUp.IsVisible = false;
        }

        void googleMapsTapped(object sender, EventArgs args)
        {
            // Hands the same address that Browser loads to the device, so the map opens outside
            // the app.
            Device.OpenUri(new Uri("https://www.google.com/maps/d/u/0/viewer?iwloc=lyrftr:msid:201247577675916198390.00049d5876a1c223ad8a9,00049efa7f9ed3c5a9c75,,,0,-31&msa=0&mid=zmTfx_q39WkA.koePdnzb1fk4"));
        }

    }
}
