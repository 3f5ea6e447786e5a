/*
 * Runs the login screen. The button handler checks that both entries have text, then Login asks
 * the view model to sign in while a busy indicator shows, and on success may require a fingerprint
 * check before replacing the app's main page with the shell. loginPageVM is built in the
 * constructor and is also the BindingContext, so the bound entries and Login share one instance.
 * Other handlers open the password-reset page in the browser, step back in Shell navigation and
 * toggle password masking.
 */
using CytaRex.Services.Common;
using CytaRex.ViewModels.Common;
using System;
using System.Threading.Tasks;
using CytaRex.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Microsoft.AppCenter.Analytics;

namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginView : ContentPage
    {
        /// <summary>
        /// Stays null if InitializeComponent throws, since the catch only reports the exception and
        /// skips the remaining steps.
        /// </summary>
        public LoginPageViewModel loginPageVM;

        public LoginView()
        {
            try
            {
                Analytics.TrackEvent("LoginView-View");
                InitializeComponent();
                loginPageVM = new LoginPageViewModel();
                BindingContext = loginPageVM;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private void ForgetPassword_Tapped(object sender, EventArgs e)
        {
            try
            {
                Launcher.OpenAsync(new System.Uri("https://portal.example/reset_pass.aspx"));
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private async void LoginBtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Each empty check shows its own alert and returns, so Login runs only when both
                // fields are filled. Whitespace-only text counts as empty.
                if (string.IsNullOrWhiteSpace(UserNameEnt.Text))
                {
                    await DisplayAlert(Messages.Error, Messages.PleaseEnterUsername, Messages.Cancel);
                    return;
                }
                if (string.IsNullOrWhiteSpace(PasswordEnt.Text))
                {
                    await DisplayAlert(Messages.Error, Messages.PleaseEnterPassword, Messages.Cancel);
                    return;
                }
                await Login();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public async Task Login()
        {
            try
            {
                // The button stays disabled until the attempt finishes, so repeated taps cannot
                // start overlapping logins.
                indicatorFrame.IsVisible = true; LoginBtn.IsEnabled = false;
                // An empty string means success; any other value is the error text shown in the
                // alert. If Login throws, the catch below hides the indicator and re-enables
                // the button.
                string result = await loginPageVM.Login();
                // The indicator is hidden before any alert or navigation, so it never sits over
                // the error dialog.
                indicatorFrame.IsVisible = false;
                var fingerprintViewModel = new LoginPageViewModel();

                // With the fingerprint switch on, navigation happens only if the fingerprint check
                // returns true. A false result leaves the user on this page with the button
                // re-enabled and no alert.
                if (result == "")
                {
                    if (await loginPageVM.CheckFingerPrintSwitch())
                    {
                        if (await fingerprintViewModel.getFingerResult())
                        { LoginResponding(); }
                    }
                    else
                        LoginResponding();
                }
                else
                {
                    await DisplayAlert(Messages.Error, result, Messages.Cancel);
                }

                LoginBtn.IsEnabled = true;
            }
            catch (Exception ex)
            {
                indicatorFrame.IsVisible = false; LoginBtn.IsEnabled = true;
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public void LoginResponding()
        {
            try
            {
                // Replacing MainPage drops this page and its navigation stack, rather than pushing
                // the shell on top of it.
                Application.Current.MainPage = new AppShellView();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public async Task AutoLogin()
        {
            try
            {
                await loginPageVM.AutoLogin();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }


        private void BackBtn_Clicked(object sender, EventArgs e)
        {
            // ".." moves one level up in the current Shell navigation stack.
            Shell.Current.GoToAsync("..");
        }

        /// <summary>
        /// Toggles masking and swaps the button's icon glyph so it matches the new state.
        /// </summary>
        private void Showpasswordbtn_Clicked(object sender, EventArgs e)
        {
            if (PasswordEnt.IsPassword)
            {
                PasswordEnt.IsPassword = false;
                Showpasswordbtn.Text = "\uf070";
            }
            else
            {
                PasswordEnt.IsPassword = true;
                Showpasswordbtn.Text = "\uf06e";
            }
        }
    }
}
