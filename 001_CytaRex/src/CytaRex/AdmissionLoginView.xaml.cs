/*
 * Runs the admission login page, with the view model as binding context. On creation it restores a
 * remembered ID from application properties and a password from secure storage. It then subscribes
 * to the view model's response event, showing an error or opening the service page. A remember
 * toggle saves or clears those stored values.
 */
using CytaRex.Localization;
using CytaRex.ViewModels;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex
{
    public partial class AdmissionLoginView : ContentPage
    {
        AdmissionLoginViewModel AdmLoginVM = new AdmissionLoginViewModel();

        public AdmissionLoginView()
        {
            InitializeComponent();
            BindingContext = AdmLoginVM;
            Title = LocalAdmissionLogin.LBLCSTitle;

            // Restoring happens only when the flag holds "chked.png", so the image file name
            // doubles as the remember flag.
            if (Application.Current.Properties.ContainsKey("ischecked"))
                if (Application.Current.Properties["ischecked"] as string == "chked.png")
                {
                    id_NUMBER.Text = Application.Current.Properties["id"] as string;
                    // Result blocks the constructor until the secure storage read finishes.
                    Password.Text = Xamarin.Essentials.SecureStorage.GetAsync("AdmissionPassword").Result;

                    AdmLoginVM.img = "chked.png";
                    AdmLoginVM.isChecked = true;
                    imgRemember.Source = "chked.png";
                }

            AdmLoginVM.ShowResponseAlert += Response => {
                // Only a JSON-quoted zero shows the error; any other response navigates.
                if (Response == "\"0\"")
                    DisplayAlert(Messages.Error, LocalAdmissionLogin.LBLCSInfoisError, Messages1.Yes);
                else
                {
                    Navigation.PushAsync(new AdmServiceView());
                }
            };
        }
        private void LoginBtn_OnTapped(object sender, EventArgs e)
        {
            // Only null is checked, so empty text still reaches SetAdmissionlogin.
            if (id_NUMBER.Text == null || Password.Text == null)
                DisplayAlert(Messages.Error, LocalAdmissionLogin.LBLCSFillTheFields, Messages1.Yes);
            else
                AdmLoginVM.SetAdmissionlogin();
        }
        private async void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            if (!AdmLoginVM.isChecked)
            {
                AdmLoginVM.img = "chked.png";
                AdmLoginVM.isChecked = true;

                // The values are captured when the box is checked, so later edits are not stored
                // unless toggled again.
                Application.Current.Properties["id"] = AdmLoginVM.ID_NUMBER;
                // An empty string is stored when no password is set.
                await Xamarin.Essentials.SecureStorage.SetAsync("AdmissionPassword", AdmLoginVM.Password ?? "");
                Application.Current.Properties["ischecked"] = "chked.png";
            }
            else
            {
                AdmLoginVM.img = "unchked.png";
                AdmLoginVM.isChecked = false;
                Application.Current.Properties["id"] = "";
                Xamarin.Essentials.SecureStorage.Remove("AdmissionPassword");
                Application.Current.Properties["ischecked"] = "unchked.png";
            }

            // All three platform arguments are identical, so every platform gets the same image.
            imgRemember.Source = Device.OnPlatform(
                ImageSource.FromFile(AdmLoginVM.img),
                ImageSource.FromFile(AdmLoginVM.img),
                ImageSource.FromFile(AdmLoginVM.img)
                );
        }
    }
}
