/*
 * Drives the home screen and its side menu. configureSideMenuItems builds a public section and,
 * when the shared user type is not -1, a user section from the fetched service list. It stores the
 * results in sections, Services and otherServices, along with list heights, and the table-style
 * accessors read sections afterwards. The constructor builds the logged-out menu and subscribes to
 * user type changes, so the menu is rebuilt and reloadData fires after a login. logoutUser clears
 * the shared helper state, notifications and cookies before rebuilding the logged-out menu. The
 * remaining members raise network alerts and reschedule schedule notifications when the term
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CytaRex.Helpers;
using PELDADOR.Enums;
using PELDADOR.Helpers;
using PELDADOR.Models;
using CytaRex.Interfaces;
using CytaRex.Models.Common;
using CytaRex.Localization;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Xamarin.Forms;

namespace CytaRex.ViewModels
{
    public class HomeViewModel : BaseViewModel
    {

        /// <summary>
        /// Inbox rows fetched while the menu is built; element 0 carries the unread count shown on
        /// the inbox entry, and refreshMsgCounter decrements it in place.
        /// </summary>
        public List<Table> InboxItems;
        public IDefaultsInterface DefaultsInterface { get; set; }
        private string[] _items;
        public string[] Items { get => _items; set => SetProperty(ref _items, value); }
        /// <summary>
        /// Filled by configureSideMenuItems with two entries (user section, then public) when
        /// logged in and one (public) otherwise; the section accessors below index into it.
        /// </summary>
        public Section[] sections { get; set; }

        /// <summary>
        /// Used only by CheckCurrentTerm to schedule the schedule notifications again after a term
        /// change.
        /// </summary>
        private ScheduleViewModel schVM  = new ScheduleViewModel();

        public delegate void ReloadDelegate();
        /// <summary>
        /// The constructor subscribes a handler that refreshes the application menu;
        /// observeUserType and logoutUser invoke the event directly, so that subscription must
        /// exist before either runs.
        /// </summary>
        public event ReloadDelegate reloadData;


        private bool _IsLogin;
        public bool IsLogin { get => _IsLogin; set => SetProperty(ref _IsLogin, value); }
        public bool inboxmsg { get; set; }

        private bool _IsLoginButton = true;
        public bool IsLoginButton { get => _IsLoginButton; set => SetProperty(ref _IsLoginButton, value); }


        private string _Username;
        public string Username { get => _Username; set => SetProperty(ref _Username, value); }

        private string _OtherServicesLabel;
        public string OtherServicesLabel { get => _OtherServicesLabel; set => SetProperty(ref _OtherServicesLabel, value); }


        /// <summary>
        /// Initialised from the localized resource and reused as the public section's title on
        /// every rebuild.
        /// </summary>
        private string _PublicServicesLabel = LocalHomeViewModel.LBLPublicService;
        public string PublicServicesLabel { get => _PublicServicesLabel; set => SetProperty(ref _PublicServicesLabel, value); }

        private int _PublicListHeight;
        public int PublicListHeight { get => _PublicListHeight; set => SetProperty(ref _PublicListHeight, value); }

        private int _OtherListHeight;
        public int OtherListHeight { get => _OtherListHeight; set => SetProperty(ref _OtherListHeight, value); }

        private List<Service> _Services;
        public List<Service> Services { get => _Services; set => SetProperty(ref _Services, value); }

        private List<Service> _otherServices;
        public List<Service> otherServices { get => _otherServices; set => SetProperty(ref _otherServices, value); }

        public delegate void UpdateSideMenu();
        public event UpdateSideMenu updateSideMenu;

        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;

        /// <summary>
        /// A userType of -1 marks the logged-out state, which logoutUser sets; every other value
        /// counts as logged in.
        /// </summary>
        public bool IsLoggedIn()
        {

            if(UserHelper.sharedHelper().userType != -1) {
                return true;
            }
            return false;
        }

        public int GetUserType() {

            return UserHelper.sharedHelper().userType;
        }

        /// <summary>
        /// Every change of the shared user type rebuilds the menu for the new type. The reload runs
        /// only after the rebuild completes, and only for a logged-in value, so a change to -1
        /// rebuilds the menu without reloading here.
        /// </summary>
        private void observeUserType()
        {
            UserHelper.sharedHelper().userTypeChanged += async (userType) =>
            {
                await this.configureSideMenuItems(userType);


                if (userType != -1){
                    this.reloadData();
                }
            };
        }

        #region User Info

        /// <summary>
        /// Returns null without a request when no student ID is stored. It also returns null when
        /// the call throws, after tracking the error and raising a network alert.
        /// </summary>
        public async Task<Table> GetStudentInfo()

        {
            try
            {
                if (StudentServicesHelper.sharedHelper().stdID != null)
                    return await StudentServicesHelper.sharedHelper().GetStudentInfo();

            }
            catch (Exception ex)
            {

                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
            return null;

        }

        /// <summary>
        /// Rebuilds the side menu and returns the sections array. The type argument only picks the
        /// user section's title and which helper supplies the inbox. Whether a user section exists
        /// depends on IsLoggedIn, which reads the shared user type instead. On any exception the
        /// error is tracked and sections is returned as it stands, possibly freshly allocated with
        /// empty slots.
        /// </summary>
        public async Task<Section[]> configureSideMenuItems(int type)
        {
            try
            {
                // Sized before any await, so the slot assignments at the end match the logged-in
                // state read here.
                this.sections = new Section[this.IsLoggedIn() ? 2 : 1];
                Section userSection = new Section();
                Section publicSection = new Section();
                List<Service> userServices = new List<Service>();
                if (this.IsLoggedIn())
                {
                    // The fetched list decides which user entries appear; a null or empty result
                    // leaves the user section without items and raises an alert.
                    List<Table> Uservices = await UserHelper.sharedHelper().GetUserListOfServices();

                    // Types outside these branches leave the title null and InboxItems as it was
                    // after the previous build.
                    if (type == (int)UserType.Doctor)
                    {
                        userSection.title = Messages.DoctorServices;

                        InboxItems = await EmployeeServiceHelper.sharedHelper().GetInbox("", false);
                    }
                    else if (type == (int)UserType.Employee || type == (int)UserType.CompanyEmployee)
                    {
                        userSection.title = Messages.EmpServices;

                        InboxItems = await EmployeeServiceHelper.sharedHelper().GetInbox("", false);

                    }
                    else if (type == (int)UserType.Student)
                    {
                        userSection.title = Messages.StudentServices;

                        InboxItems = await StudentServicesHelper.sharedHelper().GetInbox("", false);

                    }

                    if (Uservices != null && Uservices.Count > 0)
                    {

                        // The user list always starts with the main view entry and ends with
                        // logout, wrapping the fetched entries in their fetched order; for
                        // example, five fetched services give seven rows.
                        Service mainserv = new Service();
                        mainserv.ServiceName = Messages.mainView;
                        userServices.Add(mainserv);
                        foreach (Table ob in Uservices)
                        {
                            mainserv = new Service();
                            mainserv.ServiceName = ob.ServiceName;
                            userServices.Add(mainserv);

                            // The inbox entry is recognised only by its name matching the
                            // localized Messages.inbox text exactly.
                            if (ob.ServiceName == Messages.inbox) {
                                mainserv.Isinboxservice=true;


                                // The badge takes the count from the first inbox row, or "0" when
                                // the inbox is empty.
                                mainserv.msgcount = InboxItems.Count > 0 ? InboxItems[0].msgcount : "0";
                              
                            }
                        }
                        Service logout = new Service();
                        logout.ServiceName = Messages.Logout;
                        userServices.Add(logout);
                        userSection.items = userServices;

                        this.updateSideMenu();

                    }
                    else
                    {
                        this.fireAlert(Messages.Error, LocalHomeViewModel.AlertMenueError);
                    }
                }





                publicSection.title = this.PublicServicesLabel;

                this.Services = new List<Service> { };

                Service mainViewItem = new Service();

                // The general main view is offered only to logged-out users, since logged-in users
                // get a main view in their own section.
                if (!this.IsLoggedIn() )
                {

                    mainViewItem.ServiceName = Messages.mainViewGeneral;
                    this.Services.Add(mainViewItem); 
                }

                mainViewItem = new Service();
                mainViewItem.ServiceName = Messages.news;
                this.Services.Add(mainViewItem);

                mainViewItem = new Service();
                mainViewItem.ServiceName = Messages.inquire;
                this.Services.Add(mainViewItem);

                mainViewItem = new Service();
                mainViewItem.ServiceName = Messages.directory;
                this.Services.Add(mainViewItem);

                mainViewItem = new Service();
                mainViewItem.ServiceName = Messages.PeldadorMap;
                this.Services.Add(mainViewItem);

                mainViewItem = new Service();
                mainViewItem.ServiceName = Messages.research;
                this.Services.Add(mainViewItem); 

                mainViewItem = new Service();
                mainViewItem.ServiceName = Messages.Communication;
                this.Services.Add(mainViewItem);

                mainViewItem = new Service();
                mainViewItem.ServiceName = Messages.FAQs;
                this.Services.Add(mainViewItem);

                mainViewItem = new Service();
                mainViewItem.ServiceName = Messages.StudentRights;
                this.Services.Add(mainViewItem);


                publicSection.items = this.Services;

                // Each row counts 45 plus 10 of padding. Logged out there are 9 rows, so 9 × 45 +
                // 10 = 415; logged in there are 8 rows, giving 370.
                PublicListHeight = this.Services.Count * 45 + 10;
                this.updateSideMenu?.Invoke();

                if (this.IsLoggedIn())
                {
                    sections[0] = userSection;
                    sections[1] = publicSection;
                    this.OtherServicesLabel = userSection.title;
                    // After an empty fetched list, userServices stays empty and userSection.items
                    // is null, so otherServices becomes null and the height becomes 0. With seven
                    // rows the height is 7 × 45 + 10 = 325.
                    this.otherServices = userServices.Count != 0 ? userServices : userSection.items;
                    this.OtherListHeight = userServices.Count != 0 ? userSection.items.Count * 45 + 10 : 0 ;

                }
                else
                {
                    // The logged-out branch also resets the login-related bound properties, so the
                    // view shows the login button and an empty user name.
                    sections[0] = publicSection;
                    this.OtherServicesLabel = null;
                    this.otherServices = null;
                    IsLogin = false;
                    IsLoginButton = true;
                    OtherListHeight = 0;
                    Username = "";
                }
                return this.sections;
            }
            catch (Exception ex)
            {

                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return this.sections;
            }

        }


        /// <summary>
        /// Builds a hard-coded user section for the values 3, 4 and 2, each list opened by the main
        /// view entry and closed by logout. Any other value yields just those two entries and a
        /// null title. The method also replaces otherServices as a side effect.
        /// </summary>
        private Section getUserSectionForUser(int userID)
        {

            var userSection = new Section();


            List<Service> userServices = new List<Service>();

            Service mainView = new Service();
            mainView.ServiceName = Messages.mainView;
            userServices.Add(mainView);


            if (userID == 3)
            {
                userSection.title = Messages.StudentServices;


                Service inbox = new Service();
                inbox.ServiceName = Messages.inbox;
                userServices.Add(inbox);


                Service schedule = new Service();
                schedule.ServiceName = Messages.schedule;
                userServices.Add(schedule);


                Service marsad = new Service();
                marsad.ServiceName = Messages.marsad;
                userServices.Add(marsad);

                Service studentCard = new Service();
                studentCard.ServiceName = Messages.StudentCard;
                userServices.Add(studentCard);

                Service presonalView = new Service();
                presonalView.ServiceName = Messages.presonalView;
                userServices.Add(presonalView);

                Service transcript = new Service();
                transcript.ServiceName = Messages.transcript;
                userServices.Add(transcript);

                Service DevicesManagement = new Service();
                DevicesManagement.ServiceName = Messages.DevicesManagement;
                userServices.Add(DevicesManagement);





            }
            else if (userID == 4)
            {
                userSection.title = Messages.EmpServices;


                Service Vacations = new Service();
                Vacations.ServiceName = Messages.Vacations;
                userServices.Add(Vacations);

                Service inbox = new Service();
                inbox.ServiceName = Messages.inbox;
                userServices.Add(inbox);

                Service MarzStrategy = new Service();
                MarzStrategy.ServiceName = Messages.MarzStrategy;
                userServices.Add(MarzStrategy);


                Service eServices = new Service();
                eServices.ServiceName = Messages.eServices;
                userServices.Add(eServices);


                Service CircularsAndDecisions = new Service();
                CircularsAndDecisions.ServiceName = Messages.CircularsAndDecisions;
                userServices.Add(CircularsAndDecisions);

                Service SalaryStatement = new Service();
                SalaryStatement.ServiceName = Messages.SalaryStatement;
                userServices.Add(SalaryStatement);

                Service ElectronicTransaction = new Service();
                ElectronicTransaction.ServiceName = Messages.ElectronicTransaction;
                userServices.Add(ElectronicTransaction);

                Service PersonalInformation = new Service();
                PersonalInformation.ServiceName = Messages.PersonalInformation;
                userServices.Add(PersonalInformation);

                Service DevicesManagement = new Service();
                DevicesManagement.ServiceName = Messages.DevicesManagement;
                userServices.Add(DevicesManagement);


            }
            else if (userID == 2)
            {
                userSection.title = Messages.DoctorServices;

                Service marsad = new Service();
                marsad.ServiceName = Messages.mainView;
                userServices.Add(marsad);


                Service marsad1 = new Service();
                marsad1.ServiceName = Messages.marsad;
                userServices.Add(marsad1);

                Service res = new Service();
                res.ServiceName = Messages.MarzStrategy;
                userServices.Add(res);


                Service schedule = new Service();
                schedule.ServiceName = Messages.schedule;
                userServices.Add(schedule);

                Service inbox = new Service();
                inbox.ServiceName = Messages.inbox;
                userServices.Add(inbox);

                Service students_req = new Service();
                students_req.ServiceName = Messages.ElectronicTransaction;
                userServices.Add(students_req);


                Service tamat = new Service();
                tamat.ServiceName = Messages.CircularsAndDecisions;
                userServices.Add(tamat);

                Service vacation = new Service();
                vacation.ServiceName = Messages.Vacations;
                userServices.Add(vacation);


                Service faculty_data = new Service();
                faculty_data.ServiceName = Messages.PersonalInformation;
                userServices.Add(faculty_data);

                Service transcript = new Service();
                transcript.ServiceName = Messages.SalaryStatement;
                userServices.Add(transcript);

                Service eservices = new Service();
                eservices.ServiceName = Messages.eServices;
                userServices.Add(eservices);

                Service DevicesManagement = new Service();
                DevicesManagement.ServiceName = Messages.DevicesManagement;
                userServices.Add(DevicesManagement);


            }



            Service logout = new Service();
            logout.ServiceName = Messages.Logout;
            userServices.Add(logout);

            otherServices = userServices;
            userSection.items = otherServices;



            return userSection;

        }
        /// <summary>
        /// Counts the sections allocated by configureSideMenuItems: 2 when logged in, 1 otherwise.
        /// </summary>
        public int getNumberOfSections()
        {
            return this.sections.Length;
        }

        public int getNumberOfRowsInSection(int section)
        {


            // Reports zero rows whenever any section lacks items, such as the user section after
            // an empty service list. This check covers every section, whichever index is asked
            // for, so no null list is ever indexed.
            if ((this.sections.Length == 1 && this.sections[0].items == null) ||
              (this.sections.Length == 2 && (this.sections[0].items == null || this.sections[1].items == null)))
            {
                return 0;
            }

            return this.sections[section].items.Count;
        }

        public List<Service> itemsInSection(int section)
        {
            return this.sections[section].items;
        }

        public String sectionTitleAtIndex(int sectionIndex)
        {
            return this.sections[sectionIndex].title;
        }

        /// <summary>
        /// Local session state is cleared first, so the user is logged out locally even if the
        /// revoke call throws. In that case the catch skips emptying cookies and rebuilding the
        /// menu.
        /// </summary>
        public async Task logoutUser()
        {
            try
            {
                UserHelper.sharedHelper().userType = -1;
                StudentServicesHelper.sharedHelper().stdID = null;
                EmployeeServiceHelper.sharedHelper().employeeID = null;
                StudentServicesHelper.sharedHelper().studentInfo = null;
                StudentServicesHelper.sharedHelper().studentTerms = null;
                EmployeeServiceHelper.sharedHelper().doctorSchedule = null;
                UserHelper.sharedHelper().userID=null;
                Xamarin.Essentials.SecureStorage.Remove("Password");

                // The schedule preferences are removed only when both keys are present; if just
                // one exists, both are kept.
                if (DefaultsInterface.GetValueForKey("PSelectedValue") != null && DefaultsInterface.GetValueForKey("ScheduleSwitch") != null)
                {
                    DefaultsInterface.removeValueForKey("ScheduleSwitch");
                    DefaultsInterface.removeValueForKey("PSelectedValue");
                }

                // Scheduled local notifications are cancelled through the platform-specific
                // service; on any other platform nothing is cancelled.
                if (Device.RuntimePlatform == "Android")
                {
                    DependencyService.Get<PluginsHelp.LocalNotifications.Abstractions.ILocalNotifications>().CancelAll();
                }
                else if (Device.RuntimePlatform == "iOS")
                {
                    DependencyService.Get<CytaRex.Interfaces.ISchedLocalNotification>().CancelAlliOsLocalNotifications_iOS();
                }



                Table revokeObj = new Table();

                // The revoke request identifies this device by its device identifier.
                revokeObj.DeviceID = CrossDeviceInfo.Current.Id;


                IsLoading = true;
                await UserHelper.sharedHelper().revokeDevice(revokeObj);
                IsLoading = false;

        
                NetworkService.sharedService().emptyCookies();
                // Rebuilds the menu in its logged-out form, then refreshes the application menu
                // through reloadData.
                await this.configureSideMenuItems(-1);
                this.reloadData();


            }
            catch (Exception ex)
            {

                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                IsLoading = false;
            }
        }
        #endregion


        /// <summary>
        /// The first build starts without being awaited. When logged out it runs to completion
        /// before the constructor continues, while a logged-in build resumes after the constructor
        /// returns. The user-type observer and the reload handler are attached only after that
        /// call.
        /// </summary>
        public HomeViewModel(IDefaultsInterface _defaultInterface)
        {
            this.DefaultsInterface = _defaultInterface;
            this.configureSideMenuItems(-1);
            this.observeUserType();
            this.reloadData += async () =>
            {

                await XamarinApplication.s.RefreshMenu();
            };

        }

        /// <summary>
        /// Only a false status changes anything: the inbox entry's badge and InboxItems[0] drop by
        /// one. The stored count can go below zero but the badge is clamped, so "1" becomes "0",
        /// and the next call stores "-1" while still showing "0". The stored count must parse as an
        /// integer.
        /// </summary>
        public void refreshMsgCounter(bool status ) {

            if (!status) {

                foreach (Service otherservice in otherServices)
                {
                    if (otherservice.ServiceName == Messages.inbox)
                    {

                        otherservice.Isinboxservice = true;
                        int number = Int32.Parse( InboxItems[0].msgcount) - 1;

                        InboxItems[0].msgcount = number.ToString();

                        otherservice.msgcount = number < 0 ? "0" : number.ToString();

                    }
                }
            }

            


        }

        /// <summary>
        /// Alerts at once if already offline, then alerts on each later change reported as
        /// disconnected; reconnecting raises nothing. Any exception while subscribing is swallowed.
        /// </summary>
        public void observeForNetworkConnection()
        {
            try
            {
                if(!CrossConnectivity.Current.IsConnected) {
                    fireAlert(Messages.Error, Messages.NetworkError);
                }
                CrossConnectivity.Current.ConnectivityChanged += (sender, args) =>
                {
                    if (!args.IsConnected)
                    {

                        fireAlert(Messages.Error, Messages.NetworkError);
                    }
                  
                };
            }
            catch
            {
                // Do Nothing
            }

        }

        /// <summary>
        /// Declared async void, so callers cannot await it, and failures reach the user as an alert
        /// carrying the exception text. Nothing happens unless the ScheduleSwitch preference is
        /// "true" or "1".
        /// </summary>
        public async void CheckCurrentTerm(int type, IDefaultsInterface defaultsInterface) {

            try
            {

                string switchValue = (string)defaultsInterface.GetValueForKey("ScheduleSwitch");
                if (switchValue != null && (switchValue.Equals("true") || switchValue.Equals("1")))
                {
                    string currentTerm = "";
                    currentTerm = (await StudentServicesHelper.sharedHelper().Chkterms()).TERMCODE;
                    string saveTermValue = null;
                    // A failure reading the saved term is tracked and leaves the value null, which
                    // skips every notification change below.
                    try
                    {
                        saveTermValue = (string)defaultsInterface.GetValueForKey("SavedTermValue");
                    }
                    catch (Exception ex)
                    {
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                        IsLoading = false;
                    }
                    if(currentTerm != null && saveTermValue != null){
                        // A changed term cancels all scheduled notifications and schedules them
                        // again; Android passes the user type, while iOS passes only the defaults.
                        // An unchanged term cancels them without scheduling new ones.
                        if (saveTermValue != currentTerm)
                        {

                            switch (Device.RuntimePlatform)
                            {

                                case "Android":

                                    DependencyService.Get<PluginsHelp.LocalNotifications.Abstractions.ILocalNotifications>().CancelAll();
                                    this.schVM.Localnotification(type, defaultsInterface);
                                    break;
                                case "iOS":
                                    DependencyService.Get<CytaRex.Interfaces.ISchedLocalNotification>().CancelAlliOsLocalNotifications_iOS();
                                    this.schVM.iOSLocalNotification(defaultsInterface);
                                    break;
                            }
                        }
                        else
                        {


                            switch (Device.RuntimePlatform)
                            {

                                case "Android":

                                    DependencyService.Get<PluginsHelp.LocalNotifications.Abstractions.ILocalNotifications>().CancelAll();
                                    break;
                                case "iOS":
                                    DependencyService.Get<CytaRex.Interfaces.ISchedLocalNotification>().CancelAlliOsLocalNotifications_iOS();
                                    break;

                            }

                        }
                    }
                }


               

            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", ex.ToString());
            }
        }


    }

}
