/*
 * Page that tries to sign the user back in from values kept in secure storage. The constructor
 * starts AutoLogin, which reads the device ID and name and checks that TrustedDevice, userName and
 * password are all stored. If they are, it logs in through UserServices, runs the view model's
 * fingerprint login, and on success replaces the main page with AppShellView. Otherwise it clears
 * stored data and application properties.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CytaRex.Services.Common;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.Interfaces;
using CytaRex.ViewModels.Common;
using CytaRex.Localization;
using CytaRex.Localization.Common;
using Microsoft.AppCenter.Analytics;

namespace CytaRex.Views.Public
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AutoLoginView : ContentPage
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        LoginPageViewModel loginPageVM;
        string _deviceName;
        string _deviceID;
        public AutoLoginView()
        {
            try
            {
                InitializeComponent();
                loginPageVM = new LoginPageViewModel();
                // The returned task is not awaited, so the constructor goes on to track the
                // analytics event before login finishes, and exceptions after the first await are
                // caught inside AutoLogin rather than here.
                AutoLogin();
                Analytics.TrackEvent("AutoLoginView-View");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }
        public async Task<string> AutoLogin()
        {
            try
            {

                _deviceID = DependencyService.Get<IGetDeviceInfo>().GetDeviceID();
                _deviceName = DeviceInfo.Name;
                // All three entries must be present; if any one is null, the else branch wipes
                // storage instead of trying a partial login.
                if (await SecureStorage.GetAsync("TrustedDevice") != null && await SecureStorage.GetAsync("userName") != null && await SecureStorage.GetAsync("password") != null)
                {
                    var userName = await SecureStorage.GetAsync("userName");
                    UserName = userName;
                    var password = await SecureStorage.GetAsync("password");
                    Password = password;
                    Dictionary<bool, string> resultDictionary = await UserServices.sharedHelper().Login(UserName, Password, _deviceID, _deviceName, true);
                    LoginPageViewModel loginPageViewModel = new LoginPageViewModel();
                    await loginPageViewModel.LoginByFingerPrint();
                    // Success is signalled by a true key, whose value is returned; a null result
                    // or a dictionary without that key is reported as a network error.
                    if (resultDictionary != null && resultDictionary.ContainsKey(true))
                    {
                        Application.Current.MainPage = new AppShellView();
                        return resultDictionary[true];
                    }
                    else
                    {
                        DisplayAlert("", ErrorMessages.NetworkError, Messages.Accept);
                        return null;
                    }

                }
                else
                {
                    SecureStorage.RemoveAll();
                    Application.Current.Properties.Clear();
                    return null;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
    }
}
