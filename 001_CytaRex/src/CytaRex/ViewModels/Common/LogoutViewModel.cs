/*
 * Ends the user session on this device. logoutUser clears the cached state of the user, student,
 * doctor and employee services, and wipes SecureStorage and application properties. It then
 * revokes the device through UserServices, cancels local notifications through the platform's
 * notification service, and resets the theme to index 0. LoginPageViewModel calls it when
 * biometric authentication is refused.
 */
using CytaRex.Helpers;
using CytaRex.Interfaces;
using CytaRex.PluginsHelp.LocalNotifications.Abstractions;
using CytaRex.Models.Common;
using CytaRex.Services.Academic.Doctor;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using CytaRex.Views.Common;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.ViewModels.Common
{
    public class LogoutViewModel : BaseViewModel
    {
        private List<Devices> _devices;

        public List<Devices> devices
        {
            get { return _devices; }
            set { _devices = value; OnPropertyChanged("devices"); }
        }

        public LogoutViewModel()
        {
        }
        public async Task logoutUser()
        {
            try
            {
                // The device ID is read first so it can be passed to revokeDevice after the
                // service caches are cleared.
                string DeviceID = CrossDeviceInfo.Current.Id;
                //clear service
                UserServices.sharedHelper().Clear();
                StudentServ.sharedHelper().Clear();
                DoctorServ.sharedHelper().Clear();
                EmployeeServ.sharedHelper().Clear();
                Xamarin.Essentials.SecureStorage.RemoveAll();
                Application.Current.Properties.Clear();
                
                UserServices.sharedHelper().revokeDevice(DeviceID);
                //remove all notifiactions for parents
                if (Application.Current.Properties.ContainsKey("ScheduleSwitchP") && Application.Current.Properties.ContainsKey("PSelectedValue"))
                {
                    Application.Current.Properties.Remove("PSelectedValue");
                    Application.Current.Properties.Remove("ScheduleSwitchP");
                    Application.Current.Properties.Add("ScheduleSwitchP", false);
                }

                //remove all Notifications
                if (Device.RuntimePlatform == "Android")
                {
                    DependencyService.Get<ILocalNotifications>().CancelAll();
                }
                else if (Device.RuntimePlatform == "iOS")
                {
                    DependencyService.Get<ISchedLocalNotification>().CancelAlliOsLocalNotifications_iOS();

                }
                //clear theme resources
                var resourceMerged = Application.Current.Resources.MergedDictionaries;
                // Theme reset order: the merged dictionaries are emptied, SelectedTheme is set to
                // 0 before LoadTheme runs, and a new ThemesView has its radio buttons reset.
                if (resourceMerged != null)
                {
                    resourceMerged.Clear();
                    //clear userconfiguration
                    Preferences.Set("SelectedTheme", 0);
                    ThemesHelper.LoadTheme();
                    //RadioButtonReset
                    ThemesView themesView = new ThemesView();
                    themesView.RadioButtonReset();

                }
            }
            catch (Exception ex)
            {
                // A failure stops the remaining steps, but the clears already done stay in effect.
                ExceptionHandler.ExcCatch(ex);
            }

        }
    }


}
