/*
 * Drives the phone through sign-in, remember-me, relaunch, resume and logout, checking each role's
 * main page and menu, the stored login and the server's list of trusted devices. Tests either tap
 * and type through a PhoneDriver or call UserHelper directly, waiting on its tasks with Run. The
 * "phone" collection makes xUnit run these tests one at a time over the shared helpers, server and
 * files, and Dispose signs out whoever is still signed in.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CytaRex.Forms;
using CytaRex.Helpers;
using CytaRex.Localization;
using CytaRex.Localization.Common;
using CytaRex.Localization.Public;
using PELDADOR.Forms;
using PELDADOR.Models;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Xunit;

namespace CytaRex.Tests
{
    [Collection("phone")]
    public class AccountTests : IDisposable
    {
        PhoneDriver phone = new PhoneDriver();

        public void Dispose()
        {
            // userType is -1 when nobody is signed in, as the logout test checks; logging out
            // otherwise keeps one test's session from leaking into the next.
            if (UserHelper.sharedHelper().userType != -1) Run(XamarinApplication.s.homeViewModel.logoutUser());
        }

        /// <summary>
        /// Rather than blocking on the task, keeps calling phone.Look until the task completes; it
        /// never returns if the task never does.
        /// </summary>
        void Run(Task task)
        {
            while (!task.IsCompleted) phone.Look();
        }

        T Run<T>(Task<T> task)
        {
            Run((Task)task);
            return task.Result;
        }

        void LogIn(string user, string password, bool remember = false)
        {
            phone.Do(LocalMain.LBLLogin);
            phone.Do(LocalLogin.ENTUserName, user);
            phone.Do(LocalLogin.ENTPassword, password);
            if (remember) phone.Do("unchked.png");
            phone.Do(LocalLogin.BTNSignIn);
            phone.Look(500);
        }

        /// <summary>
        /// True when the server's device list for the user holds this phone's fixed Id from
        /// CrossDeviceInfo.
        /// </summary>
        bool DeviceTrusted(string user) => Run(UserHelper.sharedHelper().getDevicesForID(user)).Any(d => d.DeviceID == CrossDeviceInfo.Current.Id);

        object Saved(string key) => XamarinApplication.s.DefaultsInterface.GetValueForKey(key);

        /// <summary>
        /// Each row pairs a user with the main page type and one Messages key whose text must
        /// appear in the side menu.
        /// </summary>
        [Theory]
        [InlineData("1900001", "ahmad123", typeof(StudentMainView), "schedule")]
        [InlineData("4001", "khalid123", typeof(DoctortMainView), "DoctorSchedule")]
        [InlineData("7000/7001", "ofuq123", typeof(EmployeeMainView), "PersonalInformation")]
        public void LoginPageOpensTheRoleMainPageAndMenu(string user, string password, Type mainPage, string menuEntry)
        {
            LogIn(user, password);

            Assert.IsType(mainPage, phone.Activity.CurrentPage);
            Assert.Contains(Messages.ResourceManager.GetString(menuEntry), phone.Menu());
        }

        [Theory]
        [InlineData("1900001", "ahmad123", 3, "schedule")]
        [InlineData("4001", "khalid123", 2, "DoctorSchedule")]
        [InlineData("5001", "faisal123", 5, "Vacations")]
        public void UserHelperLogsInEachRoleWithItsTypeAndMenu(string user, string password, int type, string menuEntry)
        {
            // On success the result holds a true key; a refused sign-in puts its message under the
            // false key instead, as the next test reads.
            var result = Run(UserHelper.sharedHelper().Login(user, password, CrossDeviceInfo.Current.Id, CrossDeviceInfo.Current.Model, false, XamarinApplication.s.DefaultsInterface));

            Assert.True(result.ContainsKey(true));
            // userType is 3 for the student, 2 for the doctor and 5 for user 5001.
            Assert.Equal(type, UserHelper.sharedHelper().userType);
            Assert.Contains(Messages.ResourceManager.GetString(menuEntry), Run(UserHelper.sharedHelper().GetUserListOfServices()).Select(s => s.ServiceName));
        }

        [Fact]
        public void UserHelperAnswersAWrongPasswordAsIncorrect()
        {
            var result = Run(UserHelper.sharedHelper().Login("1900001", "ahmad124", CrossDeviceInfo.Current.Id, CrossDeviceInfo.Current.Model, false, XamarinApplication.s.DefaultsInterface));

            Assert.Equal(Messages.IncorrectCredentials, result[false]);
        }

        /// <summary>
        /// An empty user name and an empty password each get their own message; 7000/5001 is
        /// refused as incorrect credentials.
        /// </summary>
        [Theory]
        [InlineData("", "ahmad123", "PleaseEnterUsername")]
        [InlineData("1900001", "", "PleaseEnterPassword")]
        [InlineData("7000/5001", "ofuq123", "IncorrectCredentials")]
        public void LoginPageRefusesWithTheProgramsMessage(string user, string password, string message)
        {
            LogIn(user, password);

            Assert.Contains(Messages.ResourceManager.GetString(message), phone.Look());
            phone.Answer("1");
            Assert.IsType<LoginView>(phone.Activity.CurrentPage);
        }

        [Fact]
        public void RememberMeSavesTheLoginAndTrustsThisDevice()
        {
            LogIn("1900002", "sara123", remember: true);

            Assert.Equal("1900002", Saved("UserName"));
            // The defaults keep an empty password, while the real one is read back from
            // SecureStorage.
            Assert.Equal("", Saved("Password"));
            Assert.Equal("sara123", Run(Xamarin.Essentials.SecureStorage.GetAsync("Password")));
            Assert.True(DeviceTrusted("1900002"));
        }

        [Fact]
        public void ForgotPasswordOpensTheResetPage()
        {
            // Console.Out is swapped to catch the phone's "[phone] open" line and restored in
            // finally, so a failing tap does not leave later tests writing into this StringWriter.
            var said = new StringWriter();
            var stdout = Console.Out;
            Console.SetOut(said);
            try
            {
                phone.Do(LocalMain.LBLLogin);
                phone.Do(LocalLogin.LBLForgotYourPassword);
            }
            finally
            {
                Console.SetOut(stdout);
            }

            Assert.Contains("[phone] open https://www.university.example/reset_pass.aspx", said.ToString());
        }

        [Fact]
        public void NextLaunchSignsInAloneAfterRememberMeOnceOnline()
        {
            LogIn("1900002", "sara123", remember: true);
            // Going offline writes the marker file under ~/.cytarex, so the offline state carries
            // over to the new driver below.
            CrossConnectivity.Current.SetConnected(false);

            // The new driver stands for the next launch; forgetSavedLogin: false keeps the
            // remembered user name and password.
            phone = new PhoneDriver(forgetSavedLogin: false);
            Assert.IsType<NoInternetConnectionView>(phone.Activity.CurrentPage);
            // Reconnecting raises ConnectivityChanged, after which the app signs in alone; it also
            // deletes the marker file so later tests start online.
            CrossConnectivity.Current.SetConnected(true);
            phone.Look(500);

            Assert.IsType<StudentMainView>(phone.Activity.CurrentPage);
            Assert.Equal(3, UserHelper.sharedHelper().userType);
            Assert.Contains(Messages.Logout, phone.Menu());
        }

        [Fact]
        public void SavedLoginOnAnUntrustedDeviceStaysOnTheLoadingPage()
        {
            LogIn("1900002", "sara123", remember: true);
            // Removing this phone's Id from the server's list makes the saved login untrusted
            // before the relaunch.
            Run(UserHelper.sharedHelper().revokeDevice(new Table { DeviceID = CrossDeviceInfo.Current.Id }));

            phone = new PhoneDriver(forgetSavedLogin: false);
            phone.Look(500);

            Assert.IsType<LoginLoadingView>(phone.Activity.CurrentPage);
        }

        [Fact]
        public void ResumeSignsInAgainWhenTheServerForgotTheSessionAndLogoutForgetsThePasswordAndThisDevice()
        {
            LogIn("1900001", "ahmad123", remember: true);
            // Restarting the server drops its sessions; Pause and Resume then have the app sign in
            // again, which the session check confirms.
            UniversityServices.Server.Stop();
            UniversityServices.Server.Start();
            phone.Activity.Pause();
            phone.Activity.Resume();
            phone.Look(500);
            Assert.Contains("true", Run(NetworkService.sharedService().POST2(ServiceUrls.PELDADORCheckUserSession, "user_id=1900001")));
            phone.Menu();

            phone.Do(Messages.Logout);
            phone.Look(500);

            Assert.IsType<MainView>(phone.Activity.CurrentPage);
            Assert.Equal(-1, UserHelper.sharedHelper().userType);
            Assert.Null(Run(Xamarin.Essentials.SecureStorage.GetAsync("Password")));
            Assert.False(DeviceTrusted("1900001"));
            Assert.DoesNotContain(Messages.Logout, phone.Menu());
        }
    }
}
