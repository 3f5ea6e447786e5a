/*
 * Builds the Shell flyout menu and its header for whoever is signed in. The constructor registers
 * every navigation route, plus the OpenMenuCommand that all generated menu items share.
 * getServices then adds the user's own services, followed by the public ones. CreateMenuItems
 * turns each Service into a MenuItem on MainShell, so MainShell must be set before getServices
 * runs. The user type read from UserServices.sharedHelper() decides three things: which home page
 * template is used, which header fields are filled, and whether a Logout entry is added. Logout
 * asks for confirmation, then replaces the main page with a new AppShellView.
 */
using CytaRex.Models.Academic.Doctor;
using CytaRex.Models.Academic.Student;
using CytaRex.Models.Common;
using PELDADOR.Enums;
using CytaRex.Localization;
using CytaRex.Services.Academic.Doctor;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using CytaRex.Services.Public;
using CytaRex.Views.Academic;
using CytaRex.Views.Academic.Doctor;
using CytaRex.Views.Academic.Student;
using CytaRex.Views.Common;
using CytaRex.Views.Employee;
using CytaRex.Views.Public;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Common
{
    public class AppShellViewModel : BaseViewModel
    {
        private string _userName = "";
        private string _serviceName = "";
        private string _collageName;
        private ImageSource _userImage;

        public ICommand OpenMenuCommand { get; set; }
        public ICommand OpenSettingsCommand { get; set; }

        /// <summary>
        /// Set by GetUsersServices. It is null when that fetch throws, and CreateMenuItems then
        /// reports the failed iteration through ExcCatch and adds nothing.
        /// </summary>
        public ObservableCollection<Service> listOfServices { get; set; }

        /// <summary>
        /// CreateMenuItems adds to this Shell's Items. If it is unset, every menu build fails
        /// inside that method's catch and the flyout stays empty.
        /// </summary>
        public Shell MainShell { get; set; }

        /// <summary>
        /// The setter discards its value, so the text is always "CytaRex " followed by
        /// XamarinApplication.AppVersion.
        /// </summary>
        public string AppVersion
        {
            get { return "CytaRex " + XamarinApplication.AppVersion; }
            set {  }
        }

        /// <summary>
        /// Each read builds a new DataTemplate for the user type. Doctor and Student get their own
        /// main pages, Employee and CompanyEmployee share Forms.EmployeeMainView, and any other
        /// value falls back to MainPageView. An exception is reported and yields null.
        /// </summary>
        public DataTemplate homePage
        {
            get
            {
                try
                {

                    DataTemplate template;
                    switch (UserServices.sharedHelper().userType)
                    {
                        case (int)UserType.Doctor:
                            template = new DataTemplate(typeof(DoctorMainPageView));
                            break;
                        case (int)UserType.Student:
                            template = new DataTemplate(typeof(StudentMainPageView));
                            break;
                        case (int)UserType.Employee:
                        case (int)UserType.CompanyEmployee:
                            template = new DataTemplate(typeof(Forms.EmployeeMainView));
                            break;
                        default:
                            template = new DataTemplate(typeof(MainPageView));
                            break;
                    }
                    return template;
                }
                catch(Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                    return null;
                }
            }
        }

        public string userName
        {
            get
            {
                return _userName;
            }
            set
            {
                // Raises PropertyChanged only when the text actually changes. serviceName and
                // userImage follow the same pattern.
                if (_userName != value)
                {
                    _userName = value;
                    OnPropertyChanged("userName");
                }
            }
        }

        public string serviceName
        {
            get
            {
                return _serviceName;
            }
            set
            {
                if (_serviceName != value)
                {
                    _serviceName = value;
                    OnPropertyChanged("serviceName");
                }
            }
        }

        public string collageName
        {
            get
            {
                return _collageName;
            }
            // Unlike the other setters, this one notifies even when the value is unchanged. It
            // also copies the name into Application.Current.Properties under "CollageName". A
            // failure there is reported and also skips the notification.
            set
            {
                try
                {
                    _collageName = value;
                    Application.Current.Properties["CollageName"] = _collageName;
                    OnPropertyChanged("collageName");
                }
                catch(Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                }
            }
        }

        public ImageSource userImage
        {
            // Only a student whose image was set gets that image. Every other case, including a
            // student whose record had no STDImage, gets defualt_img.png.
            get
            {
                try
                {
                    if (GetUserType() == (int)PELDADOR.Enums.UserType.Student && _userImage != null)
                    {
                        // The getter also writes the image it returns into application resources,
                        // so every binding read refreshes that entry.
                        Application.Current.Resources["UserImage"] = _userImage;
                        return _userImage;
                    }
                    else
                    {
                        // The resource entry and the returned value are two separate ImageSource
                        // objects made from the same file.
                        Application.Current.Resources["UserImage"] = ImageSource.FromFile("defualt_img.png");
                        return ImageSource.FromFile("defualt_img.png");
                    }
                }
                catch(Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                    return null;
                }
            }
            set
            {
                // The comparison is by reference, so a new ImageSource built from the same bytes
                // still counts as a change.
                if (_userImage != value)
                {
                    _userImage = value;
                    OnPropertyChanged("userImage");
                }
            }
        }

        /// <summary>
        /// Fixed entries shown after the user-specific ones. Each ServicePage is a route registered
        /// in the constructor and becomes the CommandParameter of its menu item. The collection
        /// itself stays mutable: getPublicServices appends to it.
        /// </summary>
        public readonly ObservableCollection<Service> publicServicesPages = new ObservableCollection<Service>()
        {
            new Service(){ServiceName = Messages.news, ServicePage = "NewsPage"},
            new Service(){ServiceName = Messages.Iste3lam3nmoamala, ServicePage = "EnquiryTransactionPage"},
            new Service(){ServiceName = Messages.PeldadorMap, ServicePage = "PELDADORMap"},
            new Service(){ServiceName = Messages.research, ServicePage = "ResearchPage"},
            new Service(){ServiceName = Messages.Communication, ServicePage =  "SupportPage" },
            new Service(){ServiceName = Messages.FAQs, ServicePage = "FAQsPage"},
            new Service(){ServiceName = Messages.StudentRights, ServicePage =   "StudentRights"}
        };

        /// <summary>
        /// Routes are registered before any menu navigation can run, because GoToAsync resolves
        /// these route strings. An exception at any call skips the registrations after it and
        /// leaves both commands null; it is only reported.
        /// </summary>
        public AppShellViewModel()
        {

            try
            {
                Routing.RegisterRoute("Public", typeof(MainPageView));
                Routing.RegisterRoute("EnquiryTransactionPage", typeof(EnquiryTransactionView));
                Routing.RegisterRoute("LoginPage", typeof(LoginView));
                Routing.RegisterRoute("AutoLogin", typeof(AutoLoginView));

                Routing.RegisterRoute("PELDADORMap", typeof(PELDADORMapView));
                Routing.RegisterRoute("ResearchPage", typeof(ResearchView));
                Routing.RegisterRoute("SupportPage", typeof(SupportView));
                Routing.RegisterRoute("NewsPage", typeof(NewsView));

                // Registered beneath the NewsPage segment, so NewsDetailView is addressed by this
                // two-segment route.
                Routing.RegisterRoute("NewsPage/NewsDetail", typeof(NewsDetailView));

                Routing.RegisterRoute("FAQsPage", typeof(FAQsView));
                Routing.RegisterRoute("StudentRights", typeof(StudentRightsView));
                Routing.RegisterRoute("AutoLogin", typeof(AutoLoginView));



                Routing.RegisterRoute("Doctors/Attendance", typeof(Views.Academic.Doctor.DoctorAttendanceScheduleView));
                // Several routes map to one view type: ScheduleView here and below,
                // SendMessageView, SalaryStatmentView, MessagesTabLayout and MarsadView. Different
                // menu strings can therefore open the same page.
                Routing.RegisterRoute("Academic/Schedule", typeof(PELDADOR.Forms.ScheduleView));

                Routing.RegisterRoute("Academic/Attendance/DoctorAttendanceStudentsView", typeof(Views.Academic.Doctor.DoctorAttendanceStudentsView));
                Routing.RegisterRoute("Common/DoctorSendMsgView", typeof(SendMessageView));

                Routing.RegisterRoute("Students/StudentSchedule", typeof(PELDADOR.Forms.ScheduleView));
                Routing.RegisterRoute("Students/Transcript", typeof(TranscriptView));
                Routing.RegisterRoute("Students/SchedulePageCarouselview", typeof(PELDADOR.Forms.ScheduleView));
                Routing.RegisterRoute("Academic/CourseDetails", typeof(CourseDetailsView));
                Routing.RegisterRoute("Students/StudentCard", typeof(StudentCardView));
                Routing.RegisterRoute("Students/AluminCard", typeof(Views.Academic.Student.AluminCardView));
                Routing.RegisterRoute("Students/AluminOffers", typeof(AluminOffersView));
                Routing.RegisterRoute("Students/StudentCourseAttendance", typeof(Views.Academic.Student.StudentAttendanceScheduleView));
                Routing.RegisterRoute("Academic/Attendance/StudentCourseAttendanceView", typeof(Views.Academic.Student.StudentCourseAttendanceView));

                Routing.RegisterRoute("Common/SendMsgView", typeof(SendMessageView));


                Routing.RegisterRoute("Students/StudentFinancialTransactions", typeof(StudentFinancialTransactionsView));
                Routing.RegisterRoute("Students/StudentInfo", typeof(StudentInfoView));
                Routing.RegisterRoute("Students/GpaCalculator", typeof(GpaCalculatorView));
                Routing.RegisterRoute("Students/FinalExamsSchedule", typeof(FinalExamsScheduleView));
                Routing.RegisterRoute("Students/MessegesInboxView", typeof(Forms.MessagesTabLayout));

                Routing.RegisterRoute("Employee/Salary", typeof(SalaryStatmentView));
                Routing.RegisterRoute("Employee/CircularsAndDecisions", typeof(CircularsAndDecisionsView));
                Routing.RegisterRoute("Employee/ElectronicTransactions", typeof(ETransactionsView));
                Routing.RegisterRoute("Employee/ETransactionDetails", typeof(ETransactionDetailsView));
                Routing.RegisterRoute("ETransactionEmployeesList", typeof(ETransactionEmployeesListView));
                Routing.RegisterRoute("ETransactionAddNotes", typeof(ETransactionAddNotesView));
                Routing.RegisterRoute("Employee/MarzStrategy", typeof(MarzStrategyView));
                Routing.RegisterRoute("Employee/SalaryStatment", typeof(SalaryStatmentView));
                Routing.RegisterRoute("Employee/EmployeeInfo", typeof(EmployeeInfoView));
               Routing.RegisterRoute("Employee/ElectronicForms", typeof(ElectronicFormsView));
                Routing.RegisterRoute("Messages", typeof(Forms.MessagesTabLayout));
                Routing.RegisterRoute("Notifications", typeof(Views.Common.NotificationCenterView));
                Routing.RegisterRoute("SettingsCenter", typeof(SettingsCenterView));
                Routing.RegisterRoute("Clinics", typeof(ClinicsView));
                Routing.RegisterRoute("Clinics/Visits", typeof(Views.Common.VisitsView));
                Routing.RegisterRoute("Clinics/Family", typeof(FamilyPatientView));
                Routing.RegisterRoute("Clinics/MyReservation", typeof(MyReservationView));
                Routing.RegisterRoute("Clinics/Reservation", typeof(ReservationView));
                Routing.RegisterRoute("Marsad", typeof(MarsadView));
                Routing.RegisterRoute("MarsadList", typeof(MarsadView));
                Routing.RegisterRoute("LogOut", typeof(LogoutView));
                // Every generated menu item uses this command, with the item's ServicePage as the
                // argument. "Public/LogOut" runs the confirmation flow instead of navigating.
                // GoToAsync is not awaited, so the flyout closes at once and navigation errors are
                // not caught here. CanExecute always returns true.
                OpenMenuCommand = new Command<string>(
                        (arg) =>
                        {
                            if (arg == "Public/LogOut")
                            {
                                Logout();
                                return;
                            }
                            Shell.Current.GoToAsync(arg);
                            Shell.Current.FlyoutIsPresented = false;
                        },
                        (arg) => true);

                OpenSettingsCommand = new Command(OpenSetting);
                
            }
            catch (Exception ex)
            {
                    ExceptionHandler.ExcCatch(ex);
            }
        }
        /// <summary>
        /// Closes the flyout before awaiting navigation to the route registered as
        /// "SettingsCenter".
        /// </summary>
        private async void OpenSetting()
        {
            Shell.Current.FlyoutIsPresented = false;
            await Shell.Current.GoToAsync("SettingsCenter");
        }

        /// <summary>
        /// The alert has an empty title and localized texts. On Yes, it awaits logoutUser and then
        /// swaps MainPage for a new AppShellView, so the shell is rebuilt rather than edited in
        /// place. On No, nothing changes.
        /// </summary>
        public async void Logout()
        {
            try
            {
                var action = await Application.Current.MainPage.DisplayAlert("", Messages.Logoutconfirm, Messages.Yes,Messages.No);

                if (action == true)
                {
                    LogoutViewModel logoutViewModel = new LogoutViewModel();
                    await logoutViewModel.logoutUser();

                    Application.Current.MainPage = new AppShellView();
                }
            }catch(Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Passes the service list through unchanged. A thrown error is reported and returns null,
        /// which the caller stores in listOfServices.
        /// </summary>
        public async Task<ObservableCollection<Service>> GetUserListOfServicesAsync()
        {
            try
            {
                return await UserServices.sharedHelper().GetUserListOfServices();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
            
        }

        /// <summary>
        /// Returns the raw int that callers compare against UserType values cast to int.
        /// </summary>
        public int GetUserType()
        {
            try
            {
                return UserServices.sharedHelper().userType;
            }
            catch(Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return UserServices.sharedHelper().userType;
            }
        }

        public async Task<StudentInfoModel> GetStudentInfo()
        {
            try
            {
                // A student with no stdID gets null; the student branch below then leaves the
                // header data empty.
                if (StudentServ.sharedHelper().stdID != null)
                {
                    return await StudentServ.sharedHelper().GetStudentInfo();
                }
            }catch(Exception ex)
            {
                // Resets the base class's IsLoading flag before reporting, then falls through to
                // return null.
                IsLoading = false;
                ExceptionHandler.ExcCatch(ex);
            }
            return null;
        }
        /// <summary>
        /// A static lookup from a localized service name to an icon-font glyph string, built once
        /// when the type initializes. Its keys are the Messages texts as read at that moment, and
        /// several entries map to an empty string.
        /// </summary>
        public static readonly Dictionary<string, string> dicFonts = new Dictionary<string, string>() {
            {Messages.CircularsAndDecisions,"\uF802" },
            {Messages.ElectronicTransaction,"\uF07C" },
            {Messages.DevicesManagement,"" },
            {Messages.DoctorSchedule,"\uF073" },
            {Messages.marsad,"" },
            {Messages.marsad1,"" },
            {Messages.SalaryStatement,"\uF3D1" },
            {Messages.PersonalInformation,"\uF2B9" },
            {Messages.Clinics,"\uF0F1" },
            {Messages.AttendanceDoctors, "\uF4FC" },
            {Messages.eServices, "\uF65C" },
            {Messages.schedule, "\uF328" },
            {Messages.transcript, "\uF6A3"},
            {Messages.presonalView, "\uF7F3" },
            {Messages.inbox, "\uF01C"},
            {Messages.StudentCard, "\uF2C2"},
            {Messages.StudentFinancialTransactions, "\uF872"},
            {Messages.StudentAttendanceSchedule, "\uF4FC"},
            {Messages.AluminiCard, "\uF501"},
            {Messages.CalculatePredictedGPA, "\uF1EC"},
            {Messages.FinalExamsSchedule, ""},
            {Messages.news, "\uF1EA"},
            {Messages.Iste3lam3nmoamala, "\uF865"},
            {Messages.directory, "\uF004"},
            {Messages.PeldadorMap, "\uF5A0"},
            {Messages.research, "\uE03E"},
            {Messages.Communication, "\uF1E4"},
            {Messages.FAQs, "\uF059"},
            {Messages.Logout, "\uF2F5" },
            {Messages.StudentRights, "\uF0E3" }


        };

        /// <summary>
        /// Awaits the user's services before the public ones, so the public entries and Logout
        /// always come after them in the flyout. Each call appends items; MainShell.Items is not
        /// cleared here.
        /// </summary>
        public async Task getServices()
        {
            try
            {
                await GetUsersServices();
                await getPublicServices();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private async Task GetUsersServices()
        {
            try
            {
                //Getting the list of services that the user has stored in MyService and creates appshell's menu with them
                int usertype = GetUserType();
                switch (usertype)
                {
                    case (int)PELDADOR.Enums.UserType.Student:
                        // This is only done for students, since we will noneed to display the username and header image in others cases.

                        StudentInfoModel stdInfo = await GetStudentInfo();

                        // A missing record or a missing field yields empty text rather than null.
                        // collageName's setter then still stores that text in Properties.
                        userName = stdInfo?.studentName ?? "";
                        collageName = stdInfo?.collageName ?? "";





                        if (stdInfo?.STDImage != null)
                        {
                            // STDImage is cast to string and decoded from Base64. Malformed text
                            // throws here, and the outer catch then also skips the service list
                            // load below.
                            byte[] ImageFotoBase64 = Convert.FromBase64String((string)stdInfo.STDImage);
                            // The factory opens a new MemoryStream over the same bytes each time
                            // the image source is loaded.
                            userImage = ImageSource.FromStream(() => new MemoryStream(ImageFotoBase64));
                        }
                        break;
                    case (int)PELDADOR.Enums.UserType.Employee:
                    case (int)PELDADOR.Enums.UserType.CompanyEmployee:
                        userName = EmployeeServ.sharedHelper().employeeName ?? "";
                        break;
                    case (int)PELDADOR.Enums.UserType.Doctor:
                        userName = DoctorServ.sharedHelper().docName ?? "";
                        break;

                }

                // Only a positive user type fetches the per-user service list. Otherwise only the
                // public entries are added, by getPublicServices.
                if (usertype > 0)
                {
                    listOfServices = await GetUserListOfServicesAsync();
                    await CreateMenuItems(listOfServices);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        /// <summary>
        /// The local userName hides the userName property inside this method and holds only the
        /// value saved in SecureStorage. Logout is offered when the user type is positive or a
        /// saved name exists. The entry is appended to the shared publicServicesPages field itself,
        /// so it stays there after the call.
        /// </summary>
        async Task getPublicServices()
        {  //loads the services that any user has access to
            try
            {
                int type = GetUserType();
                string userName = await SecureStorage.GetAsync("userName");
                if (type > 0 || userName != null)
                    publicServicesPages.Add(new Service() { ServiceName = Messages.Logout, ServicePage = "Public/LogOut" });
                
                await CreateMenuItems(publicServicesPages);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Adds one MenuItem per service, in list order, to the end of MainShell.Items. The route
        /// goes in CommandParameter for OpenMenuCommand. Nothing inside is awaited, so the method
        /// completes synchronously. Items added before a failure remain.
        /// </summary>
        async Task CreateMenuItems(ObservableCollection<Service> ServiceItems)
        {
            try
            {
                foreach (var item in ServiceItems)
                {
                    MenuItem menuitem = new MenuItem();
                    menuitem.Text = item.ServiceName;

                    menuitem.IconImageSource = item.IconFontImage;
                    menuitem.Command = OpenMenuCommand;
                    menuitem.CommandParameter = item.ServicePage;
                    MainShell.Items.Add(menuitem);
                }

            }catch(Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
