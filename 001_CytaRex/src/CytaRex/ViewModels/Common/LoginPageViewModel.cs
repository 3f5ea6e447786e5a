/*
 * Signs the user in, either with typed credentials or, after a biometric check, with credentials
 * kept in SecureStorage. Login falls back to stored values for empty fields. It sends names
 * containing a slash to CLogin and all other names to the device-aware Login. On success, a device
 * with no stored credentials or trust flag is offered registration as trusted, which saves the
 * credentials and a TrustedDevice flag. AutoLogin reuses those values only when all three keys
 * exist and LoginByFingerPrint passes. LoginByFingerPrint picks the Android fingerprint path or
 * the iOS service by platform, and when authentication is refused it logs the user out and resets
 * the main page to AppShellView.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CytaRex.Interfaces;
using CytaRex.Services.Common;
using CytaRex.Views.Common;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Common
{
    public class LoginPageViewModel : BaseViewModel
    {
        bool _LoadingFrameVisable;
        string _deviceName;
        string _deviceID;
        /// <summary>
        /// Static, so the platform service resolved by the latest LoginByFingerPrint call is shared
        /// by every instance.
        /// </summary>
        public static ICheckFingerPrint Icfp;
        public static IFingerAndFaceIds_IOS Ifaf;
        public bool LoadingFrameVisable
        {
            get { return _LoadingFrameVisable; }
            set
            {
                _LoadingFrameVisable = value;
                OnPropertyChanged("LoadingFrameVisable");
            }
        }
        public LoginPageViewModel()
        {

            
        }
        /// <summary>
        /// When i is 1, the biometric check starts at once. Its task is not awaited, so the
        /// constructor returns before the check ends and its boolean result is dropped.
        /// </summary>
        public LoginPageViewModel(int i)
        {
            if (i == 1)
            {
                LoginByFingerPrint();
            }


        }
        public string UserName { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Returns the message text the service puts in its dictionary, read from key true on
        /// success or key false otherwise. Exceptions from any step become GeneralError.
        /// </summary>
        public async Task<string> Login()
        {
            try
            {
                // The device ID and model captured here are reused later by AddTrustedDevice,
                // which reads these fields.
                _deviceID = Plugin.DeviceInfo.CrossDeviceInfo.Current.Id;
                _deviceName = Plugin.DeviceInfo.CrossDeviceInfo.Current.Model;
                //NormalLoggin
                if (string.IsNullOrEmpty(UserName))
                {
                    // An empty field is replaced by the stored value, which is null when nothing
                    // was saved. A null name makes the Contains check below throw, and the inner
                    // catch turns that into GeneralError. Non-empty input is trimmed of
                    // surrounding spaces.
                    UserName = await SecureStorage.GetAsync("userName");
                }
                else
                {
                    UserName = UserName.Trim();
                }
                if (string.IsNullOrEmpty(Password))
                {
                    Password = await SecureStorage.GetAsync("password");
                }
                else
                {
                    Password = Password.Trim();
                }
                try
               { 
                Dictionary<bool, string> userLoginObj;
                string LoginResult;
                // A slash splits the name. For example, "abc/xyz" sends "abc" as the user name and
                // "xyz" as CLogin's third argument; any parts after a second slash are ignored.
                if (UserName.Contains("/"))
                    {
                        string[] SplitUserName = UserName.Split('/');
                        userLoginObj = await UserServices.sharedHelper().CLogin(SplitUserName[0], Password, SplitUserName[1], true);
                        if ((bool)userLoginObj?.ContainsKey(true))
                            LoginResult = userLoginObj?[true];
                        else
                            LoginResult = userLoginObj?[false];
                    }
                    else
                    {
                        // The current device ID is passed to revokeDevice before the normal login
                        // request.
                        UserServices.sharedHelper().revokeDevice(_deviceID);
                        userLoginObj = await UserServices.sharedHelper().Login(UserName, Password, _deviceID, _deviceName, true);
                        if (userLoginObj != null)
                        {
                            if (userLoginObj.ContainsKey(true))
                            {
                                LoginResult = userLoginObj[true];
                                //check if device is Trusted by Phone name and user name
                                await UserServices.sharedHelper().checkIfDeviceIsTrusted(UserName);
                                // The trust prompt appears only when none of the three keys exist.
                                // For example, a device with a saved user name but no
                                // TrustedDevice flag takes the else branch, and its stored name
                                // and password are overwritten with the current ones.
                                if (await SecureStorage.GetAsync("TrustedDevice") == null && await SecureStorage.GetAsync("userName") == null && await SecureStorage.GetAsync("password") == null)
                                {
                                    var res = await Application.Current.MainPage.DisplayAlert(null, Localization.Messages.MainDeviceAlert + " \n "
                                                                                              + Localization.Messages.MainDeviceAlertReason
                                                                                              , Localization.Messages.Yes, Localization.Messages.No);
                                    if (res == true)//if register device as main
                                    {
                                        // AddTrustedDevice stores the credentials and the flag. On
                                        // a later run this lets AutoLogin take the trusted path.
                                        await AddTrustedDevice();
                                        // This is true only on the first launch of this app
                                        // version, after the user accepts the prompt and the
                                        // biometric check passes. The switch is then set to true,
                                        // replacing the false that the check wrote.
                                        if (await CheckLounchingAppForFirstTime() == true)
                                        {
                                            await Application.Current.MainPage.DisplayAlert(null, Localization.Messages.FingerPrintSuccessAlert, Localization.Messages.Ok);
                                            await SecureStorage.SetAsync("FingerPrintSwitch", (true).ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    await SecureStorage.SetAsync("userName", UserName.Trim());
                                    await SecureStorage.SetAsync("password", Password.Trim());
                                    if (await CheckLounchingAppForFirstTime() == true)
                                    {
                                        await Application.Current.MainPage.DisplayAlert(null, Localization.Messages.FingerPrintSuccessAlert, Localization.Messages.Ok);
                                        await SecureStorage.SetAsync("FingerPrintSwitch", (true).ToString());
                                    }
                                }

                            }
                            else
                                LoginResult = userLoginObj[false];
                        }
                        else
                            LoginResult = userLoginObj?[false];
                    }
                  
                    return LoginResult;
                }
                catch(Exception ex)
                {
                    // Catches failures inside the login branch, including a missing dictionary key
                    // or a null credential. The caller still receives a displayable message.
                    ExceptionHandler.ExcCatch(ex);
                    return Localization.ErrorMessages.GeneralError;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return Localization.ErrorMessages.GeneralError;
            }
        }
        /// <summary>
        /// A missing or non-boolean stored value leaves result false. Only a value parsing as true,
        /// such as "True" in any letter case, enables the switch.
        /// </summary>
        public async Task<bool> CheckFingerPrintSwitch()
        {
            try
            {
                bool result;
                _= bool.TryParse(await SecureStorage.GetAsync("FingerPrintSwitch"), out result);
                return result;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }
        }
        /// <summary>
        /// Stores the trimmed credentials and the trust flag before registering the device with the
        /// server. A null UserName or Password throws on Trim, and the method returns false.
        /// </summary>
        public async Task<bool> AddTrustedDevice()
        {
            try
            {
                await SecureStorage.SetAsync("userName", UserName.Trim());
                await SecureStorage.SetAsync("password", Password.Trim());
                await SecureStorage.SetAsync("TrustedDevice", true.ToString());
                await UserServices.sharedHelper().AddDevice(UserName, _deviceName, _deviceID);

                return true;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }
        }
        /// <summary>
        /// Returns true only when biometric authentication succeeds. A refused authentication on an
        /// available Android sensor, or any iOS failure, also logs the user out and replaces the
        /// main page before returning false.
        /// </summary>
        public async Task<bool> LoginByFingerPrint()
        {
            try 
            { 
                bool result2;
                if (Device.RuntimePlatform == "Android")
                {
                    Icfp = DependencyService.Get<ICheckFingerPrint>();

                    // The hardware result is recorded as "True" or "False" under
                    // CheckHardwareFingerPrint.
                    if (Icfp.IsHardwareDetected() == true)
                    {//hardware is available
                        await SecureStorage.SetAsync("CheckHardwareFingerPrint", (true).ToString());
                        var availability = await CrossFingerprint.Current.IsAvailableAsync(true);
                        var fingerType = await CrossFingerprint.Current.GetAuthenticationTypeAsync();

                        var request = new AuthenticationRequestConfiguration(Localization.Messages.Authentication, Localization.Messages.FingerPrintAuthenticationAlert)
                        {
                            CancelTitle = "cancel",
                            FallbackTitle = null,
                            AllowAlternativeAuthentication = true,
                            ConfirmationRequired = false
                        };
                        // The prompt runs before availability is examined. If the sensor is
                        // reported unavailable, the method returns false whatever the prompt
                        // returned, and it does not log out.
                        var result = await CrossFingerprint.Current.AuthenticateAsync(request);
                        if (availability == true)
                        {
                            if (result.Authenticated)
                            {
                                //login 
                                result2 = true;
                            }
                            else
                            {
                                request.HelpTexts.MovedTooFast = null;
                                //logout
                                result2 = false;
                                // The logout and page reset happen here, so the caller receives
                                // false after the session is already cleared.
                                LogoutViewModel l = new();
                                await l.logoutUser();
                                Application.Current.MainPage = new AppShellView();
                            }
                        }
                        else
                        {
                            result2 = false;
                        }
                    }
                    else
                    {
                        //hardware is not available
                        result2 = false;
                        await SecureStorage.SetAsync("CheckHardwareFingerPrint", (false).ToString());
                    }

                    return result2;
                }
                else
                {
                    // Every platform other than Android goes through the IFingerAndFaceIds_IOS
                    // service.
                    Ifaf = DependencyService.Get<IFingerAndFaceIds_IOS>();
                    if (await Ifaf.AuthenticateMe() == true)
                    {
                        result2 = true;
                        
                    }
                    else
                    {
                        result2 = false;
                        //logout
                        LogoutViewModel l = new();
                        await l.logoutUser();
                        Application.Current.MainPage = new AppShellView();
                    }
                    return result2;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }
        }
        /// <summary>
        /// Wraps LoginByFingerPrint, turning any escaped exception into false.
        /// </summary>
        public async Task<bool> getFingerResult()
        {
            try
            {
                return await LoginByFingerPrint();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }
        }
        /// <summary>
        /// On the first launch of the current app version, this resets FingerPrintSwitch to false,
        /// marks the hardware as present and asks the user to enable biometrics. It returns the
        /// biometric result only if they agree. On every later launch it returns false without
        /// prompting.
        /// </summary>
        async private Task<bool> CheckLounchingAppForFirstTime()
        {
            try
            {
                if (VersionTracking.IsFirstLaunchForCurrentVersion)
                {
                    await SecureStorage.SetAsync("FingerPrintSwitch", (false).ToString());
                    await SecureStorage.SetAsync("CheckHardwareFingerPrint", (true).ToString());

                    if (await Application.Current.MainPage.DisplayAlert(Localization.Messages.Error, Localization.Messages.FingerPrintActivatingAlert, Localization.Messages.Yes, Localization.Messages.No) == true)
                    {
                        return await LoginByFingerPrint();
                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the service's success text, or null when credentials are incomplete, the
        /// biometric check fails or an error occurs. The device ID comes from IGetDeviceInfo and
        /// the name from DeviceInfo.Name, unlike Login, which reads both from CrossDeviceInfo.
        /// </summary>
        public async Task<string> AutoLogin()
        {
            try
            {
                _deviceID = DependencyService.Get<IGetDeviceInfo>().GetDeviceID();
                _deviceName = DeviceInfo.Name;

                // All three keys must exist; a single missing one sends the device to the wipe
                // branch.
                if (await SecureStorage.GetAsync("TrustedDevice") != null && await SecureStorage.GetAsync("userName") != null && await SecureStorage.GetAsync("password") != null)
                {
                    //login by securestorage username and pass
                    UserName = await SecureStorage.GetAsync("userName");
                    Password = await SecureStorage.GetAsync("password");
                    if (await LoginByFingerPrint() != true)
                    {
                        return null;
                    }
                    //login
                    Dictionary<bool, string> userLoginObj = await UserServices.sharedHelper().Login(UserName, Password, _deviceID, _deviceName, true);
                    // The shell page is shown before the result is read. A response without key
                    // true throws KeyNotFoundException, and the catch returns null while the shell
                    // stays in place.
                    Application.Current.MainPage = new AppShellView();
                    return userLoginObj[true];
                }
                else
                {
                    //non trusted device
                    SecureStorage.RemoveAll();
                    // Together with RemoveAll, this wipes every stored key and app property, so a
                    // partial set of saved values never survives an auto-login attempt.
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
