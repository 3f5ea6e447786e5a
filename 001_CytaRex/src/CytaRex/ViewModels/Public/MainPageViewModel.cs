/*
 * Backs the public landing page. On construction it requests the server's version record and may
 * show an update prompt, and it checks secure storage for saved credentials so it can redirect to
 * an automatic sign-in route. It also builds the fixed list of public service tiles and wires the
 * commands the page binds to. The version check and the auto-login check start without being
 * awaited, so the constructor returns before either finishes, and their alert and navigation can
 * happen in either order. Tapping a tile passes its PublicService to AddressSearchCommand, which
 * dispatches on the tile's serviceName, so those names must match the ones built in
 * GetPublicServicesList exactly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using CytaRex.Models.Academic;
using CytaRex.Models.Public;
using CytaRex.Services.Common;
using CytaRex.Services.Public;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Public
{
    class MainPageViewModel : BaseViewModel
    {

        /// <summary>
        /// Holds the version records returned by the server; only the first entry is used by the
        /// version check.
        /// </summary>
        List<CytaRex_Version> _cytarexVersion;

        #region Properties
        public ObservableCollection<PublicService> ServiceList { get; set; }
        /// <summary>
        /// Always reads the running app's version; the setter discards its value, so a binding that
        /// writes to it has no effect.
        /// </summary>
        public String AppVersion { get => XamarinApplication.AppVersion; set => _ = value; }
        public List<CytaRex_Version> CytarexVersion
        {
            get => _cytarexVersion;
            set
            {
                _cytarexVersion = value;
                OnPropertyChanged("CytarexVersion");
            }
        }
        #endregion
        /// <summary>
        /// Navigates to the automatic sign-in route only when all three secure-storage keys exist:
        /// the trusted-device flag, the user name and the password. Their values are not inspected
        /// here. Any failure, including a storage error, goes to the shared exception handler and
        /// leaves the user on the main page.
        /// </summary>
        public async void AutoLogin()
        {
            try
            {

            // The && chain short-circuits, so a later key is read only when every earlier key was
            // found.
            bool login = await SecureStorage.GetAsync("TrustedDevice") != null && await SecureStorage.GetAsync("userName") != null && await SecureStorage.GetAsync("password") != null;


            if (login)
            {
                await Shell.Current.GoToAsync("AutoLogin");
            }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        public ICommand openLogin { get; set; }
        /// <summary>
        /// The version request and the auto-login check are started without awaiting. The commands
        /// and the tile list are then built synchronously, so ServiceList and both commands are
        /// ready as soon as the constructor returns.
        /// </summary>
        public MainPageViewModel()
        {
            try
            {

                CytaRex_Version();
                AutoLogin();

                InitCommands();

                ServiceList = GetPublicServicesList();

                // canExecute always returns true, so the login button is never disabled.
                openLogin = new Command(execute: async () =>
                {
                    await Shell.Current.GoToAsync("LoginPage");
                }, canExecute: () =>
                {
                    return true;
                });

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        #region Command

        /// <summary>
        /// Bound to the service tiles; its parameter is expected to be a PublicService, and any
        /// other object or null does nothing.
        /// </summary>
        public Command AddressSearchCommand { private set; get; }


        /// <summary>
        /// Returns a new collection of seven tiles on each call. Each icon is a font-glyph code
        /// point, and each name is also the key AddressSearchCommand switches on, so renaming a
        /// tile here needs the same change in that switch.
        /// </summary>
        public ObservableCollection<PublicService> GetPublicServicesList()
        {

            try
            {
                return new ObservableCollection<PublicService>
        {
            new PublicService{serviceIcon="\uF19C",serviceName="نبذة عن الجامعة" },
            new PublicService { serviceIcon = "\uf002", serviceName = "استعلام عن معاملة" },
            new PublicService { serviceIcon = "\uf2b9", serviceName = "الاتصال" },
            new PublicService { serviceIcon = "\uf610", serviceName = "الأبحاث العلمية" },
            new PublicService { serviceIcon = "\uf1ea", serviceName = "الاخبار" },
            new PublicService { serviceIcon = "\uf059", serviceName = "الأسئلة المتكررة" },
               new PublicService { serviceIcon = "\uf689", serviceName = "خريطة الجامعة" }
        };
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        private void InitCommands()
        {
            try
            {
                // Dispatch is by exact string match on serviceName, and a name missing from the
                // switch does nothing. Most cases push a Shell route, while one opens an external
                // web page in the system browser.
                AddressSearchCommand = new Command(async (e) =>
                {
                    var serv = e as PublicService;

                    if (serv != null)
                    {
                        switch (serv.serviceName)
                        {
                            case "استعلام عن معاملة":
                                await Shell.Current.GoToAsync("EnquiryTransactionPage");
                                break;
                            case "خريطة الجامعة":
                                await Shell.Current.GoToAsync("PELDADORMap");
                                break;
                            case "الأبحاث العلمية":
                                await Shell.Current.GoToAsync("ResearchPage");
                                break;
                            case "نبذة عن الجامعة":
                                await Browser.OpenAsync("https://www.university.example/Pages-تاريخنا.aspx", BrowserLaunchMode.External);
                                break;
                            case "الاتصال":
                                await Shell.Current.GoToAsync("SupportPage");
                                break;
                            case "الاخبار":
                                await Shell.Current.GoToAsync("NewsPage");
                                break;
                            case "الأسئلة المتكررة":
                                await Shell.Current.GoToAsync("FAQsPage");

                                break;
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);

            }
        }

        /// <summary>
        /// Fetches the version list from the public service. When the list holds at least one
        /// entry, it compares the first entry's version with the installed version; a null or empty
        /// result skips the check without any message.
        /// </summary>
        private async void CytaRex_Version()
        {
            try
            {
                CytarexVersion = await PublicServ.sharedServices().CytaRex_Version();
                if (CytarexVersion != null)
                {
                    if (CytarexVersion.Count > 0)
                    {

                        string serverVersion = CytarexVersion[0].version;
                        string message = CytarexVersion[0].Message;
                        string priority = CytarexVersion[0].priority;

                        string localVersion = XamarinApplication.AppVersion;

                        versionCompare(serverVersion, localVersion, priority, message);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }




        /// <summary>
        /// Shows an update prompt only when the server version is strictly greater than the local
        /// one. Both strings are parsed with System.Version, so "1.10" counts as newer than "1.9"
        /// because the minor number 10 is greater than 9, and a malformed string throws into the
        /// catch with no prompt. Priority "1" is a forced update whose only choices are to update
        /// or to close the app. Any other priority is optional and keeps appearing until the user
        /// once chooses to postpone.
        /// </summary>
        private async void versionCompare(string ServerVersion, string LocalVersion, string priority, string Message)
        {
            try
            {
                System.Version minVersion = new System.Version(ServerVersion);
                string _Message;
                System.Version _localVersion = new System.Version(LocalVersion);

                if (minVersion.CompareTo(_localVersion) > 0)
                {
                    if (priority == "1")
                    {
                        // An empty server message falls back to the built-in default text; a null
                        // message is not equal to "" and is passed through as is.
                        if (Message != "")
                        {
                            _Message = Message;
                        }
                        else
                        {
                            _Message = "يوجد تحديث جديد للتطبيق";
                        }



                        bool procced = await XamarinApplication.Current.MainPage.DisplayAlert("تحديث جديد", _Message, "التحديث الان", "اغلاق التطبيق");

                        if (procced)
                        {
                            // On Android, a device whose manufacturer string is "HUAWEI" is sent
                            // to that vendor's store listing and the method returns. Other Android
                            // devices get the Android store listing, and every non-Android
                            // platform gets the iOS store listing.
                            if (Device.RuntimePlatform == "Android")
                            {
                                if (DeviceInfo.Manufacturer == "HUAWEI")
                                {
                                    Device.OpenUri(new Uri($"https://appgallery.huawei.com/app/C103042749?sharePrepath=ag&locale=ar_SA&source=appshare&subsource=C103042749&shareTo=com.android.chrome&shareFrom=appmarket&shareIds=e6d8b318dc234545841fe3279183ecbe_com.android.chrome-769de6aa4dd245d7a9db97838b09640c_com.android.bluetooth&callType=SHARE"));
                                    return;
                                }
                                Device.OpenUri(new Uri($"https://play.google.com/store/apps/details?id=com.peldador.cytarex"));
                            }
                            else
                            {
                                Device.OpenUri(new Uri($"https://apps.apple.com/us/app/cytarex/id623874535"));
                            }
                        }
                        else
                        {
                            // Declining a forced update ends the app at once by killing the
                            // current process.
                            System.Diagnostics.Process.GetCurrentProcess().Kill();
                            return;
                        }
                    }
                    else
                    {

                        // The "important" key holds the string "True" once the user has postponed.
                        // While it is set, optional updates are never prompted again, even for a
                        // newer server version, because no version is stored with it.
                        string imp = await SecureStorage.GetAsync("important");
                        if (imp != "True")
                        {
                            if (Message != "")
                            {
                                _Message = Message;
                            }
                            else
                            {
                                _Message = "يوجد تحديث جديد للتطبيق";
                            }


                            bool procced = await XamarinApplication.Current.MainPage.DisplayAlert("تحديث جديد", _Message, "التحديث الان", "لاحقا");

                            if (procced)
                            {
                                if (Device.RuntimePlatform == "Android")
                                {
                                    if (DeviceInfo.Manufacturer == "HUAWEI")
                                    {
                                        Device.OpenUri(new Uri($"https://appgallery.huawei.com/app/C103042749?sharePrepath=ag&locale=ar_SA&source=appshare&subsource=C103042749&shareTo=com.android.chrome&shareFrom=appmarket&shareIds=e6d8b318dc234545841fe3279183ecbe_com.android.chrome-769de6aa4dd245d7a9db97838b09640c_com.android.bluetooth&callType=SHARE"));
                                        return;
                                    }
                                    Device.OpenUri(new Uri($"https://play.google.com/store/apps/details?id=com.peldador.cytarex"));
                                }
                                else
                                {
                                    Device.OpenUri(new Uri($"https://apps.apple.com/us/app/cytarex/id623874535"));
                                }


                            }
                            else
                            {
                                // Records the postponement so that later launches skip the
                                // optional prompt.
                                await SecureStorage.SetAsync("important", "True");
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        #endregion
    }
}
