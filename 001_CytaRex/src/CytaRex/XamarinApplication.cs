/*
 * Sets up the Xamarin.Forms application and picks its first page. The main constructor stores
 * platform services on static members, builds the shared side menu and starts LayoutInit.
 * LayoutInit shows a login-loading page when both a user name and a stored password exist, and
 * otherwise the main page. Both page builders wrap the side menu and a navigation page in a new
 * master-detail page stored in MDPage, which the menu button commands then navigate. The
 * parameterless constructor shows only the no-connection page.
 */
using CytaRex.Localization;
using CytaRex.CustomViews;
using CytaRex.Forms;
using PELDADOR.Helpers;
using PELDADOR.Models;
using System;
using Xamarin.Forms;

using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using PELDADOR.Forms;
using CytaRex.Interfaces;
using Xamarin.Essentials;
using CytaRex.Resources;

namespace CytaRex
{
    public class XamarinApplication : Application
    {
        /// <summary>
        /// This is static and replaced each time a page builder runs, so MenuLink and Link commands
        /// act on the most recently built master-detail page.
        /// </summary>
        public static CustomeMasterDetail MDPage;
        /// <summary>
        /// Must be assigned before GetLoginLoadingPage or GetMainPage runs, since both place it in
        /// the master pane. The main constructor sets it before calling LayoutInit.
        /// </summary>
        public static Sidemenu s;
        public static string PushNotifParameter; 
        public static string AppVersion => AppInfo.VersionString;
        /// <summary>
        /// With no stored AppLang preference the default is "ar", so this is true until another
        /// language is saved.
        /// </summary>
        public static bool IsArabic => Preferences.Get("AppLang", "ar") == "ar";

        public XamarinApplication(Interfaces.IDefaultsInterface defaultsInterface, ICallInterface callInterface, IImageResizerInterface imageResizerInterface,  string _PushNotifParameter=null)
        {
            Resources = new Styles();

            NavigationPage.SetHasNavigationBar(this, false);

                PushNotifParameter = _PushNotifParameter;//Parameter

            // OnResume later passes this same interface to the session check.
            UserHelper.sharedInterface = defaultsInterface;

            s = new PELDADOR.Forms.Sidemenu(defaultsInterface, callInterface, imageResizerInterface);

            // LayoutInit is async void and not awaited, so the constructor returns before MainPage
            // is set.
            LayoutInit(defaultsInterface);

        }

        public async void LayoutInit(Interfaces.IDefaultsInterface defaultsInterface) 
            {
            var username = (string)defaultsInterface.GetValueForKey("UserName");
            var password = await SecureStorage.GetAsync("Password");

            //Check for Session
            if (!(string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password)))
            {
                // The loading page is shown before the user is configured, so it is visible while
                // that call runs.
                MainPage = GetLoginLoadingPage();
                await UserHelper.sharedHelper().configureApplicationUser(defaultsInterface);
            }
            else
            {
                MainPage = GetMainPage();
            }
        }



        public XamarinApplication()
        {
            MainPage = GetNoInternetConnectionPage();
        }

        public static Page GetNoInternetConnectionPage()
        {
            return new NoInternetConnectionView();
        }

        public static Page GetLoginLoadingPage()
        {
            MDPage = new CustomeMasterDetail
            {
                Master = new ContentPage { Title = "Master", IconImageSource = "humberger_icon", Content = s },
                Detail = new NavigationPage(new LoginLoadingView())
            };
            MDPage.IsPresentedChanged += (sender, e) => { }; 

            return MDPage;
        }

        public static Page GetMainPage()
        {
            MDPage = new CustomeMasterDetail
            {
                Master = new ContentPage { Title = "Master", IconImageSource = "humberger_icon", Content = s},
                Detail = new NavigationPage(new MainView())
            };

            MDPage.IsPresentedChanged += (sender, e) => {  };


            return MDPage;
        }

        static Button MenuLink(string name)
        {
            return new Button()
            {
                Text = name,
                Command = new Command((o) =>
                {
                    // Replaces the detail with a fresh main view in a new navigation stack and
                    // closes the menu.
                    MDPage.Detail = new NavigationPage(new MainView());
                    MDPage.IsPresented = false;
                })
            };
        }

        static Button Link(string name)
        {
            return new Button()
            {
                Text = name,
                Command = new Command((o) => {
                    // Each tap pushes a page whose only content is another Link with ".sub"
                    // appended, so repeated taps give x, x.sub, x.sub.sub.
                    MDPage.Detail.Navigation.PushAsync(CreateContentPage(name));
                })
            };

        }

        static ContentPage CreateContentPage(string text)
        {
            var page = new ContentPage { Title = text };

            page.Content = Link(text + ".sub");

            return page;
        }

        protected override async void OnResume()
        {

            var navigation = MainPage.Navigation;

            // On resume, the stored user session is checked through the user helper with the
            // shared defaults interface.
            await UserHelper.sharedHelper().CheckUserSession(UserHelper.sharedInterface);
            // Handle when your app resumes

        }

        protected override async void OnStart()
        {

            // Starts App Center analytics and crash reporting at app start, with the key for each
            // platform in one string. The view models' TrackEvent and TrackError calls report
            // through it.
            AppCenter.Start(
              "android=YOUR_ANDROID_APP_SECRET;"
              + "ios=YOUR_IOS_APP_SECRET;",
              typeof(Analytics), typeof(Crashes));

        }
    }
}
