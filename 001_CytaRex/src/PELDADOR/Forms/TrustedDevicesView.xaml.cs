/*
 * Lists trusted devices through a TrustedDevicesViewModel and lets the user revoke one. The
 * data-loaded callback shows NoResultLabel when the device list is null or empty. A delete tap
 * puts the row's device name into the popup and keeps its id text; OK parses that id for
 * revokeDeviceWithId, and Cancel only hides the popup.
 */
namespace PELDADOR.Forms
{
    using CytaRex;
    using System;
    using System.Linq;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class TrustedDevicesView : ContentPage
    {
        TrustedDevicesViewModel viewModel;
        /// <summary>
        /// Id text of the row awaiting confirmation, set by DeleteTapped and read by
        /// OkButtonTapped.
        /// </summary>
        string selectedForDelete;

        public TrustedDevicesView()
        {
            InitializeComponent();

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("TrustedDevices-View");

            viewModel = new TrustedDevicesViewModel();
            BindingContext = viewModel;
            viewModel.fireAlert += (title, text) =>
            {
                DisplayAlert(title, text, CytaRex.Localization.Messages1.Accept);
            };
            viewModel.dataLoaded += () =>
            {
                if ((viewModel.devices == null || viewModel.devices.Count <= 0))
                {
                    NoResultLabel.IsVisible = true;
                }
                else
                {
                    NoResultLabel.IsVisible = false;
                }
            };

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        void DeleteTapped(object sender, EventArgs e)
        {
            Grid gridTapped = (Grid)sender;
            // Both lookups follow the row template's child order: the id is the row's first Label,
            // and the name is the first Label inside the third child's first StackLayout;
            // reordering the XAML makes these casts fail.
            deviceName.Text = ((((gridTapped.ParentView as Grid).Children[2] as Grid).Children[0] as StackLayout).Children[0] as Label).Text;
            selectedForDelete = ((gridTapped.ParentView as Grid).Children[0] as Label).Text;

            AlertPopup.IsVisible = true;
        }

        void OkButtonTapped(object sender, EventArgs e)
        {
            // Needs a prior DeleteTapped; int.Parse throws on null or non-numeric text.
            var deviceId = int.Parse(selectedForDelete);
            viewModel.revokeDeviceWithId(deviceId);
            AlertPopup.IsVisible = false;
        }

        void CancelButtonTapped(object sender, EventArgs e)
        {
            AlertPopup.IsVisible = false;
        }

    }

}
