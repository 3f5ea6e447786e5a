/*
 * Shows an offer image on a page, and tapping it pushes a new viewer page with the tapped image's
 * source onto the Detail navigation of XamarinApplication.MDPage.
 */
using CytaRex.CustomViews;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Forms
{
    public partial class OfferImageViewer : ContentPage
    {
        public OfferImageViewer(ImageSource offerImage)
        {
            InitializeComponent();

            // The image source is set after InitializeComponent because imageViewer only exists
            // once the XAML has loaded.
            imageViewer.Source = offerImage;
        }

        private void imageViewer_OnTapped(object sender, EventArgs e)
        {
            var offerImage = sender as Image;

            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new OfferImageViewer(offerImage.Source));
        }
    }
}
