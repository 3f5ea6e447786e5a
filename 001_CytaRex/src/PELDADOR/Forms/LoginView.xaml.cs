/*
 * Code-behind for a modal login page whose logic lives in a LoginViewModel built from the supplied
 * defaults interface. The constructor binds the view model, sets the starting remember-me image
 * and subscribes to its events. Close pops the modal, confirmTrust shows a trust popup, and
 * loading events are ignored. The popup's buttons either turn off remember-me and clear stored
 * defaults, or add the device as trusted; both then hide the popup and pop the modal. Tapping the
 * checkbox flips isChecked and swaps its image.
 */
using System;
using Microsoft.AppCenter.Analytics;
using Plugin.DeviceInfo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex;
using CytaRex.Interfaces;
using CytaRex.ViewModels;
using XLabs.Forms.Controls;

namespace PELDADOR.Forms
{
    public partial class LoginView : ContentPage
    {
        private LoginViewModel viewModel;
        HomeViewModel homeViewModel;

        async void OnDismissButtonClicked(object sender, EventArgs args)
        {
            await Navigation.PopModalAsync();
        }

        public LoginView(HomeViewModel homeViewModel, IDefaultsInterface defaultsInterface)
        {
            InitializeComponent();
            Analytics.TrackEvent("Login-View");
            this.homeViewModel = homeViewModel;
            viewModel = new LoginViewModel(defaultsInterface);
            BindingContext = viewModel;
            // A null or empty img counts as unset and gets the unchecked image; Device.OnPlatform
            // is given the same source for every platform.
            if (viewModel.img == null || viewModel.img == "")
            {
                viewModel.img = "unchked.png";
                imgRemember.Source = Device.OnPlatform(ImageSource.FromFile(viewModel.img),
                    ImageSource.FromFile(viewModel.img),
                    ImageSource.FromFile(viewModel.img));
            }
            // Pops from the master-detail Detail stack, whereas OnDismissButtonClicked pops
            // through this page's own Navigation.
            viewModel.close += async () => { await XamarinApplication.MDPage.Detail.Navigation.PopModalAsync(); };
            viewModel.confirmTrust += () => { AlertPopup.IsVisible = true; };
            viewModel.showLoadingEvent += (string text) => { };
            viewModel.dismissLoadingEvent += () => { };

            viewModel.fireAlert += (String title, String text) =>
            {
                DisplayAlert(title, text, CytaRex.Localization.Messages.Cancel);
            };
        }

        void CancelButtonTapped(object sender, EventArgs e)
        {
            // Declining trust turns off remember-me and clears the stored defaults before closing.
            viewModel.setRememberMeEnabled(false);
            viewModel.clearDefaults();
            AlertPopup.IsVisible = false;
            XamarinApplication.MDPage.Detail.Navigation.PopModalAsync();
        }
        void OkButtonTapped(object sender, EventArgs e)
        {
            viewModel.addTrustedDevice();
            AlertPopup.IsVisible = false;
            XamarinApplication.MDPage.Detail.Navigation.PopModalAsync();
        }

        void LoginClicked(object sender, EventArgs e)
        {
            viewModel.LoginTap();
        }

        void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            // The image is picked from the old state before the flip, so a checked box gets the
            // unchecked image and setRememberMeEnabled(false).
            if (viewModel.isChecked)
            {
                viewModel.img = "unchked.png";
            }
            else
            {
                viewModel.img = "chked.png";
            }
            viewModel.isChecked = !viewModel.isChecked;
            viewModel.setRememberMeEnabled(viewModel.isChecked);
            imgRemember.Source = Device.OnPlatform(ImageSource.FromFile(viewModel.img),
                ImageSource.FromFile(viewModel.img),
                ImageSource.FromFile(viewModel.img));
        }

        void password_TextChanged(object sender, EventArgs e)
        {
            // An empty field is aligned to the end, and text is aligned to the start once any is
            // typed.
            if (passwordEntry.Text.Length == 0)
            {
                passwordEntry.XAlign = TextAlignment.End;
            }
            else
            {
                passwordEntry.XAlign = TextAlignment.Start;
            }
        }

        void ForgetPassword(object sender, EventArgs e)
        {
            // Opens the password-reset page outside the app through Device.OpenUri.
            Device.OpenUri(new Uri("https://www.university.example/reset_pass.aspx"));
        }
    }
}
