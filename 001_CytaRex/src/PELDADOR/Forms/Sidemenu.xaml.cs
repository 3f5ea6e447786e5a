/*
 * Side menu panel that adapts to the signed-in user's type: it chooses the home page shown in the
 * app's master-detail page, fills in the user name and photo, and routes taps on menu services to
 * their pages. The constructor wires the view model's events so that a data reload calls
 * RefreshMenu, alerts appear on the master-detail page, and the service list is rebound when the
 * view model asks; it then starts network observation. RefreshMenu and Services_OnItemTapped share
 * the cached main-view fields and the static XamarinApplication.MDPage, which both methods use
 * without a null check, so that page must exist before they run. The remaining handlers open
 * login, device and vacation pages or external social pages.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using PELDADOR.Enums;
using PELDADOR.Helpers;
using PELDADOR.Models;
using CytaRex.Models.Common;
using Microsoft.AppCenter.Analytics;
using CytaRex;
using CytaRex.Forms;
using CytaRex.Interfaces;
using CytaRex.Localization;
using CytaRex.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PELDADOR.Forms
{
    public partial class Sidemenu : StackLayout
    {
        /// <summary>
        /// Serves as the BindingContext and as the source of the user type, user name, login flags
        /// and the Services list. It is created in the constructor from the defaults interface
        /// passed in.
        /// </summary>
        public HomeViewModel homeViewModel;
        /// <summary>
        /// Handed on to ScheduleView when a schedule item is tapped. The constructor sets it from
        /// its first argument.
        /// </summary>
        public IDefaultsInterface DefaultsInterface;
        public ICalendarInterface CalendarInterface;
        /// <summary>
        /// Handed on to MarsdView when that service is opened.
        /// </summary>
        public IImageResizerInterface imageResizerInterface;
        /// <summary>
        /// Handed on to SupportView when the communication service is opened.
        /// </summary>
        public ICallInterface CallInterface;
        /// <summary>
        /// Cached main views that RefreshMenu and the tap handler create the first time they are
        /// needed. The doctor and employee caches are set back to null when no user is signed in.
        /// </summary>
        DoctortMainView doctortMainView;
        StudentMainView studentMainView;
        EmployeeMainView employeeMainView;
        /// <summary>
        /// Keeps the platform interfaces for pages opened later, builds the view model, then loads
        /// the XAML. The view model has to exist before it is bound and before its events are
        /// subscribed below.
        /// </summary>
        public Sidemenu(IDefaultsInterface _defaultInterface, ICallInterface _callInterface, IImageResizerInterface _imageResizerInterface)
        {
            DefaultsInterface = _defaultInterface;
            CallInterface = _callInterface;
            imageResizerInterface = _imageResizerInterface;
            homeViewModel = new HomeViewModel(_defaultInterface);
            InitializeComponent();

            // The binding is set after InitializeComponent so that the controls declared in XAML
            // exist when bindings resolve against the view model.
            BindingContext = homeViewModel;
            AppVersion.Text = "v6.1.10";
            StudentServicesHelper.sharedHelper().stdIDChanged += en => { };
            // A reload requested by the view model rebuilds the whole menu state through
            // RefreshMenu: name, photo, home page and login flags.
            homeViewModel.reloadData += async () =>
            {

                await RefreshMenu();
            };
            // Alerts raised while MDPage is still null are dropped and not queued, so they never
            // appear.
            homeViewModel.fireAlert += (title, text) =>
            {
                if (XamarinApplication.MDPage != null)
                    XamarinApplication.MDPage.DisplayAlert(title, text, CytaRex.Localization.Messages1.Accept);
            };
            // The ItemsSource is reassigned and not just notified, so the list picks up a Services
            // collection that the view model has replaced.
            homeViewModel.updateSideMenu += () => { services.ItemsSource = homeViewModel.Services; };
            homeViewModel.observeForNetworkConnection();
        }

        /// <summary>
        /// Reads the user type from the view model, where -1 means nobody is signed in. For a known
        /// type it sets the user name, puts that type's main view in a new NavigationPage as the
        /// detail page, and sets the photo. Because the detail page is replaced, its back stack is
        /// discarded.
        /// </summary>
        public async Task RefreshMenu()
        {
            // The int is compared with the UserType enum cast to int. A value of, for example, 2
            // only matches if that enum member has the value 2.
            int userType = homeViewModel.GetUserType();
            if (userType != -1)
            {
                if (userType == (int)UserType.Doctor) //لو طبيب
                {
                    homeViewModel.Username = DoctorServicesHelper.sharedHelper().docName;
                    // Doctor and employee main views are created once and reused on later
                    // refreshes, keeping their state until the user logs out.
                    if (doctortMainView == null)
                        doctortMainView = new DoctortMainView();
                    XamarinApplication.MDPage.Detail = new NavigationPage(doctortMainView);
                    stdImage.Source = ImageSource.FromFile("defualt_img");
                }
                else if (userType == (int)UserType.Student) //طالب
                {
                    // Student details come from an async call. A null result is treated as a
                    // failed load, not as an anonymous student.
                    var info = await homeViewModel.GetStudentInfo();
                    if (info == null)
                    {
                        // On failure the error alert is awaited first, then the user is logged
                        // out, the photo is reset, the general main view is shown and the menu is
                        // closed. The early return skips the login flags below, so they stay as
                        // the logout left them.
                        await XamarinApplication.MDPage.DisplayAlert(CytaRex.Localization.Messages.Error,
                            CytaRex.Localization.Messages1.StudentInfoError,
                            CytaRex.Localization.Messages1.Accept);
                        await homeViewModel.logoutUser();
                        stdImage.Source = ImageSource.FromFile("defualt_img");

                        XamarinApplication.MDPage.Detail = new NavigationPage(new MainView());
                        XamarinApplication.MDPage.IsPresented = false;
                        return;
                    }
                    else
                    {
                        homeViewModel.Username = info.name;
                    }

                    if (studentMainView == null)
                        studentMainView = new StudentMainView();
                    XamarinApplication.MDPage.Detail = new NavigationPage(new StudentMainView());

                    // STDImage holds base64 text that is decoded once into bytes. The stream
                    // factory builds a new MemoryStream over those bytes each time the image
                    // source reads it, so repeated loads never share a stream that has already
                    // been read. For example, "AAEC" decodes to the three bytes 0, 1 and 2.
                    if (info != null && info.STDImage != null)
                    {
                        byte[] ImageFotoBase64 = Convert.FromBase64String((string)info.STDImage);
                        stdImage.Source = ImageSource.FromStream(() => new MemoryStream(ImageFotoBase64));
                    }
                    else
                    {
                        stdImage.Source = ImageSource.FromFile("defualt_img");

                    }

                }
                else if (userType == (int)UserType.Employee || userType == (int)UserType.CompanyEmployee) //موظف
                {
                    homeViewModel.Username = EmployeeServiceHelper.sharedHelper().employeeName;
                    if (employeeMainView == null)
                        employeeMainView = new EmployeeMainView();
                    XamarinApplication.MDPage.Detail = new NavigationPage(employeeMainView);
                    stdImage.Source = ImageSource.FromFile("defualt_img");

                }
                // This is reached for any user type other than -1, including a value that matches
                // no branch above. In that case the detail page and photo keep their previous
                // values while the login flags are still set.
                homeViewModel.IsLogin = true;
                homeViewModel.IsLoginButton = false;
            }
            else
            {
                // The default image name is the same literal used by every branch and by logout,
                // so renaming the asset means changing all of them.
                stdImage.Source = ImageSource.FromFile("defualt_img");
                // Nobody is signed in: the next user gets main views of their own.
                doctortMainView = null;
                employeeMainView = null;
            }
        }

        /// <summary>
        /// Passes the status straight to the view model, which owns the message counter.
        /// </summary>
        public async void refreshMsgCounter(bool status)
        {
            homeViewModel.refreshMsgCounter(status);

        }

        /// <summary>
        /// Each menu row is matched by its localized display name against the resource strings, so
        /// the comparisons follow the current culture's text. The first matching branch wins and
        /// any later branch with the same name is never reached. Most branches push a page onto the
        /// current detail page's navigation stack and close the menu. The two main-view items
        /// instead replace the detail page, which clears its back stack. An unmatched name shows a
        /// "not available" alert.
        /// </summary>
        void Services_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The as-cast yields null when the tapped item is not a Service.
            Service item = e.Item as Service;
            if (item.ServiceName == CytaRex.Localization.Messages.mainView)
            {
                // The user type is read again at tap time rather than cached, so it reflects any
                // login or logout since the last refresh. For -1 or an unknown type, no page is
                // set and the menu only closes.
                int userType = homeViewModel.GetUserType();
                if (userType == (int)UserType.Doctor) //لو طبيب
                {
                    if (doctortMainView == null)
                        doctortMainView = new DoctortMainView();
                    XamarinApplication.MDPage.Detail = new NavigationPage(new DoctortMainView());
                }
                else if (userType == (int)UserType.Student) //طالب
                {
                    if (studentMainView == null)
                        studentMainView = new StudentMainView();

                    XamarinApplication.MDPage.Detail = new NavigationPage(new StudentMainView());
                }
                else if (userType == (int)UserType.Employee || userType == (int)UserType.CompanyEmployee) //موظف
                {
                    if (employeeMainView == null)
                        employeeMainView = new EmployeeMainView();

                    XamarinApplication.MDPage.Detail = new NavigationPage(new EmployeeMainView());
                }

                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.mainViewGeneral)
            {
                // The general main view replaces the detail page whatever the user type, which
                // also drops the page history.
                XamarinApplication.MDPage.Detail = new NavigationPage(new MainView());
                XamarinApplication.MDPage.IsPresented = false;

            }
            else if (item.ServiceName == CytaRex.Localization.Messages.inquire)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new MoamlaView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.marsad)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new MarsdView(imageResizerInterface));
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.inbox)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new MessagesTabLayout());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.schedule || item.ServiceName == CytaRex.Localization.Messages.DoctorSchedule)
            {
                // The regular and doctor schedule items share one page. The user type passed in
                // tells ScheduleView whose schedule is wanted.
                var _userType = homeViewModel.GetUserType();
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new ScheduleView(_userType, DefaultsInterface));
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.transcript)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new TranscriptView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.presonalView)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new StudentInfoView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.FAQs)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new InquiresView(null));
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.Communication)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new SupportView(CallInterface));
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.directory)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new SearchContactsView(null));
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == Messages.eServices)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new EFormsView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.CalculatePredictedGPA)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new GpaCalculatorView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == Messages1.FinalExamsSchedule)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new FinalExamsScheduleView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.PeldadorMap)
            {
                // The map opens outside the app, and IsPresented is left unchanged, so the menu
                // stays open when the user returns.
                Device.OpenUri(new Uri("https://www.google.com/maps/d/u/0/viewer?mid=EXAMPLE_MAP_ID"));
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.PersonalInformation)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new EmployeeInfoView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == Messages.DevicesManagement)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new TrustedDevicesView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.research)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new ResearchView(null));
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.StudentCard)
            {
                // The card page is built in a local variable before the push, unlike the other
                // branches, which construct it inline.
                StudentCardView studentCardView = new StudentCardView();
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(studentCardView);
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == Messages.Vacations)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new VacationsView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == Messages.MarzStrategy)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new MarzView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.marsad)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new MarsdView(imageResizerInterface));
                XamarinApplication.MDPage.IsPresented = false;
            }

            else if (item.ServiceName == CytaRex.Localization.Messages.CircularsAndDecisions)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new CytaRex.Views.Employee.CircularsAndDecisionsView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.SalaryStatement)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new SalaryView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.ElectronicTransaction)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new ETransInboxView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.Logout)
            {
                // The photo and detail page are reset right away, without waiting for the logout
                // call to finish.
                homeViewModel.logoutUser();
                stdImage.Source = ImageSource.FromFile("defualt_img");
                XamarinApplication.MDPage.Detail = new NavigationPage(new MainView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.news)
            {
                // The details page is created first and handed to the list page, which then uses
                // that one instance for the selected story.
                var NewDetailPage = new NewsDetailsView();
                var NewsListPage = new NewsListView(NewDetailPage);
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(NewsListPage);
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages1.Iste3lam3nmoamala)
            {
                // The transaction inquiry, new transaction, loan, finance, subsidy and attendance
                // items all follow the same pattern: push the page onto the detail stack, then
                // close the menu.
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new STDTransactionInquiryView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages1.taqdemmoamala)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new RequestNewTransactionView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages1.talabQard)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new LoanRequestView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages1.AlharkatAlmalia)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new STDFinanceTransactionsView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages1.TalbE3ana)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new RequestSubsidyView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages1.AttendanceDoctors)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new DoctorAttendanceScheduleView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages1.TaqrerAlHodor)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new StudentAttendanceScheduleView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages1.ETransActionsNew)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new Peldador.Forms.ElectronicTransactionView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages1.AluminiCard)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new AluminCardView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages1.Clinics)
            {
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(new QlessView());
                XamarinApplication.MDPage.IsPresented = false;
            }
            else if (item.ServiceName == CytaRex.Localization.Messages.StudentRights)
            {
                // On iOS the rights document is shown in an in-app page. On other platforms it
                // opens externally through Launcher, which is not awaited, and the menu stays
                // open.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    XamarinApplication.MDPage.Detail.Navigation.PushAsync(new CytaRex.Forms.StudentRights());
                    XamarinApplication.MDPage.IsPresented = false;
                }
                else
                {
                    Launcher.OpenAsync(new Uri("https://studentaffairs.university.example/Files/211/Files/159849_حقوق وواجبات الطالب.pdf"));
                }
            }
            else
            {
                // The fallback alert goes through Application.Current.MainPage, not MDPage, so it
                // does not depend on the master-detail page being set.
                Application.Current.MainPage.DisplayAlert(LocalSidemenu.LBLNoti, Messages1.SystemNotAvialble, Messages1.Close);
            }
            // This return only skips the deselection when the tapped item was null. By this point
            // every branch above has already run its navigation.
            if (e.Item == null)
                return;
            //deselect the item
            services.SelectedItem = null;
            // Both lists are cleared because a tap in either one ends here, and the row highlight
            // should not remain on either list.
            oservices.SelectedItem = null;
        }

        /// <summary>
        /// Opens login as a modal over the current detail page and passes this menu's own view
        /// model to it. Any reloadData raised on that view model runs RefreshMenu through the
        /// handler wired in the constructor.
        /// </summary>
        void OnButtonClicked(object sender, EventArgs args)
        {
            // The defaults interface is taken from the static XamarinApplication.s instance, not
            // from this menu's DefaultsInterface field.
            XamarinApplication.MDPage.Detail.Navigation.PushModalAsync(new LoginView(homeViewModel, XamarinApplication.s.DefaultsInterface));
            XamarinApplication.MDPage.IsPresented = false;
        }
        /// <summary>
        /// Opens the trusted devices page, the same page as the DevicesManagement menu item, then
        /// closes the menu.
        /// </summary>
        void OntabsClicked(object sender, EventArgs args)
        {
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new TrustedDevicesView());
            XamarinApplication.MDPage.IsPresented = false;
        }
        /// <summary>
        /// Opens the same page as the Vacations menu item, from a button instead of the list.
        /// </summary>
        void OnVacationsClicked(object sender, EventArgs args)
        {
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new VacationsView());
            XamarinApplication.MDPage.IsPresented = false;
        }
        /// <summary>
        /// The analytics event is recorded, with no properties, before the external page opens, so
        /// it is logged even if opening the link fails.
        /// </summary>
        void FacebookClicked(object sender, EventArgs args)
        {
            Analytics.TrackEvent("Facebook_Action", null);
            Device.OpenUri(new Uri("http://www.facebook.com/ExampleUniversityPage"));
        }
        /// <summary>
        /// Works like the Facebook handler, with its own event name for the analytics count.
        /// </summary>
        void TwitterClicked(object sender, EventArgs args)
        {
            Analytics.TrackEvent("Twitter_Action", null);
            Device.OpenUri(new Uri("https://twitter.com/exampleuniversityweb"));
        }
    }
}
