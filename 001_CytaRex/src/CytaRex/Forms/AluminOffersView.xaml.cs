using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CytaRex.Controls;
using CytaRex.Models;
using CytaRex.ViewModels;
using CytaRex.Localization;

using CytaRex.Forms.Forms;

namespace CytaRex.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AluminOffersView : ContentPage
    {

        /// <summary>
        /// One view model per page instance; bound once in the constructor, so the XAML bindings
        /// all read this object.
        /// </summary>
        AluminOffersViewModel vm = new AluminOffersViewModel();

        public AluminOffersView()
        {
            InitializeComponent();
            BindingContext = vm;

         
        }

        void OfferList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ListView lst = (ListView)sender;
            // Clearing the selection keeps a tapped row from staying highlighted and lets the same
            // offer fire ItemSelected again; setting null re-raises this event with a null item,
            // which is harmless here.
            lst.SelectedItem = null;
        }

        private void imageViewer_OnTapped(object sender, System.EventArgs e)
        {
            var tappedImage = sender as Image;
            // Pushes onto the master-detail page's detail navigation stack, not this page's own,
            // so the viewer opens inside the detail area.
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new OfferImageViewer(tappedImage.Source));

        }


    }
}
