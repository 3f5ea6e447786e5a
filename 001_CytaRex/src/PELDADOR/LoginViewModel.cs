/*
 * View model for a login screen: it checks the entered credentials, signs in through the shared
 * user helper, and stores or clears the saved login and remember-me state. The view binds to
 * username, password and isChecked, and loginCommand runs LoginTap, which trims the inputs and
 * calls login. login raises the fireAlert event for messages and, on success, closes the modal
 * page. It shares its saved values with the constructor through the defaults store: the keys "x",
 * "img" and "UserName", plus a "Password" entry in secure storage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Plugin.Connectivity;
using CytaRex.Interfaces;
using Xamarin.Forms;
using CytaRex.Localization;
using Plugin.DeviceInfo;
using CytaRex.ViewModels;

namespace PELDADOR
{
    public class LoginViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region declaration

        string _username;
        /// <summary>
        /// These backing fields are written through SetProperty by the matching properties, so
        /// bound views are notified when they change.
        /// </summary>
        string _password, _deviceName, _deviceID;
        public bool _rememberMeEnabled;

        /// <summary>
        /// Holds the remember-me flag as text from bool.ToString(), either "True" or "False"; the
        /// constructor compares it to "True" when it restores saved state.
        /// </summary>
        private string x;
        public string username
        {
            get { return _username; }
            set { SetProperty(ref _username, value); }
        }
        public string deviceName
        {
            get { return _deviceName; }
            set { SetProperty(ref _deviceName, value); }
        }
        public string deviceID
        {
            get { return _deviceID; }
            set { SetProperty(ref _deviceID, value); }
        }
        public bool isChecked { get; set; }
        public string img { get; set; }
        public string password
        {
            get { return _password; }
            set { SetProperty(ref _password, value); }
        }
        public ICommand loginCommand
        {
            get { return _loginCommand; }
            set { SetProperty(ref _loginCommand, value); }
        }
        private CytaRex.Interfaces.IDefaultsInterface defaultsInterface;
        private ICommand _loginCommand;
        #endregion

        /// <summary>
        /// Because this is async void, callers cannot await it or catch its errors, so both try
        /// blocks handle failures here. An empty or null username is checked before the password,
        /// so only one alert is shown at a time.
        /// </summary>
        async public void login(string __userName, string __password)
        {
            try
            {
                if (__userName == null || __userName.Length == 0)
                {
                    this.fireAlert(Messages.Error, Messages.PleaseEnterUsername);
                    return;
                }
                if (__password == null || __password.Length == 0)
                {
                    this.fireAlert(Messages.Error, Messages.PleaseEnterPassword);
                    return;
                }
                this.username = __userName;
                this.password = __password;
                try
                {
                    // getRememberMeEnabled copies isChecked into _rememberMeEnabled as a side
                    // effect. Running it here, before Login, makes the checkbox state the flag
                    // that is sent to Login and used in the branches below. This overwrites any
                    // value set by setRememberMeEnabled.
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent(
                        this.getRememberMeEnabled() ? "Login-View-RememberMe-Checked" : "Login-View-RememberMe-Unchecked");
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Login-View-Login-Action");
                    this.IsLoading = true;
                    this.showLoading(Messages1.LoadingMessage);
                    Dictionary<bool, string> result;
                    // A username containing '/' is split, and its second part goes where the
                    // device ID goes in the other call. For example, "user/abc" sends "user" and
                    // "abc", and any parts after the second are ignored.
                    if (__userName.Contains("/"))
                    {
                        string[] userDetails = __userName.Split('/');
                        result = await CytaRex.UserHelper.sharedHelper().Login(userDetails[0], __password, userDetails[1], this._rememberMeEnabled, this.defaultsInterface);
                    }
                    else
                    {
                        result = await CytaRex.UserHelper.sharedHelper().Login(__userName, __password, this._deviceID, this._deviceName, this._rememberMeEnabled, this.defaultsInterface);
                    }
                    this.dismissLoading();
                    // The result is keyed by outcome: a true key means success, and a false key
                    // holds the error message shown to the user.
                    if (result.ContainsKey(true))
                    {
                        if (this._rememberMeEnabled)
                        {
                            // With remember-me on, the username and password are saved and the
                            // device is registered. With it off, only the flag and the unchecked
                            // image are stored.
                            x = _rememberMeEnabled.ToString();
                            img = "chked.png";
                            addTrustedDevice(x, img);
                        }
                        else
                        {
                            x = _rememberMeEnabled.ToString();
                            img = "unchked.png";
                            this.defaultsInterface.SetValueForKey(x, "x");
                            this.defaultsInterface.SetValueForKey(img, "img");

                        }
                        await CytaRex.XamarinApplication.MDPage.Detail.Navigation.PopModalAsync();
                    }
                    else if (result.ContainsKey(false))
                    {
                        string errorMessage = result[false];
                        this.fireAlert(Messages.Error, errorMessage);
                    }
                    IsLoading = false;
                }
                catch (Exception ex)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    IsLoading = false;
                    this.dismissLoading();
                    this.fireAlert("", Messages.NetworkError);
                }
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                IsLoading = false;
            }
        }
        public bool getRememberMeEnabled()
        {
            // Returns isChecked and also stores it in _rememberMeEnabled.
            if (this.isChecked) { return _rememberMeEnabled = true; } else { return _rememberMeEnabled = false; }
        }
        /// <summary>
        /// Saves the username in the defaults store and the password in secure storage, then
        /// records the flag text and image and registers the device. A failed registration raises a
        /// network alert, but the saved values remain.
        /// </summary>
        async public void addTrustedDevice(string x, string img)
        {
            this.defaultsInterface.SetValueForKey(this.username, "UserName");
            await Xamarin.Essentials.SecureStorage.SetAsync("Password", this.password);
            this.defaultsInterface.SetValueForKey(x, "x");
            this.defaultsInterface.SetValueForKey(img, "img");

            try
            {
                await CytaRex.UserHelper.sharedHelper().addDevice();
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                this.fireAlert("", Messages.NetworkError);
            }
        }
        /// <summary>
        /// Same as the overload above, except that it does not write the "x" or "img" keys.
        /// </summary>
        async public void addTrustedDevice()
        {
            this.defaultsInterface.SetValueForKey(this.username, "UserName");
            await Xamarin.Essentials.SecureStorage.SetAsync("Password", this.password);
            
            try
            {
                await CytaRex.UserHelper.sharedHelper().addDevice();
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                this.fireAlert("", Messages.NetworkError);
            }
        }
        public void setRememberMeEnabled(bool enabled)
        {
            this._rememberMeEnabled = enabled;
        }
        /// <summary>
        /// Removes the saved login and device values along with two settings keys.
        /// </summary>
        public void clearDefaults()
        {
            this.defaultsInterface.removeValueForKey("UserName");
            Xamarin.Essentials.SecureStorage.Remove("Password");
            this.defaultsInterface.removeValueForKey("deviceName");
            this.defaultsInterface.removeValueForKey("deviceID");
            this.defaultsInterface.removeValueForKey("ScheduleSwitch");
            this.defaultsInterface.removeValueForKey("PSelectedValue");
        }
        public void LoginTap()
        {
            // The ?. operator keeps a null field as null instead of throwing, so login reports the
            // missing value.
            this.login(username?.Trim(), password?.Trim());
        }
        public void closeAction()
        {
            this.close();
        }
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;

        public delegate void ConfirmTrust();
        public event ConfirmTrust confirmTrust;

        public delegate void CloseView();
        public event CloseView close;

        /// <summary>
        /// Restores the remember-me state saved by login. When "x" reads "True", the saved username
        /// and image are loaded and the box is checked; otherwise any stored username is removed.
        /// </summary>
        public LoginViewModel(IDefaultsInterface _defaultsInterface)
        {
            defaultsInterface = _defaultsInterface;
            deviceName = CrossDeviceInfo.Current.Model;
            deviceID = CrossDeviceInfo.Current.Id;

            loginCommand = new Command(LoginTap);
           x = defaultsInterface.GetValueForKey("x").ToString();

            if (x == "True")
            {
                this.username = defaultsInterface.GetValueForKey("UserName").ToString();
                img = defaultsInterface.GetValueForKey("img").ToString();
                isChecked = true;

            }
            else
            {
                defaultsInterface.removeValueForKey("UserName");
                img = defaultsInterface.GetValueForKey("img").ToString();
                isChecked = false;
            }
        }
    }
}
