using System;
using CytaRex;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PELDADOR.Core.Services;
using Microsoft.AppCenter.Analytics;
using System.Threading.Tasks;
using PELDADOR.Core.ViewModels;

namespace PELDADOR.Forms
{
    public partial class MainView : ContentPage
    {

        ContentPage _searchContacts;
        ContentPage _moamla;
        ContentPage _research;
        ContentPage _map;
        ContentPage _AdmissionLoginView;

        public MainView()
        {
            InitializeComponent();

            // Records the anonymous home view once per page construction, so each new MainView
            // counts again.
            Analytics.TrackEvent("Annoymous-Home-view");
            // The alert handler is added on every construction and never removed, so each MainView
            // instance stays subscribed to the shared service.
            NetworkService.sharedService().fireAlert += (title, text) => { DisplayAlert(title, text, Localization.Messages.Cancel); };

            // Top padding is 10 on iOS only, keeping content clear of the status bar; other
            // platforms get 0.
            Padding = new Thickness(0, Device.OnPlatform(10, 0, 0), 0, 0);
            animation();





        }



        /// <summary>
        /// Async void, started from the constructor without awaiting, so the page shows before the
        /// animation ends and exceptions here are not observed by the caller.
        /// </summary>
        private async void animation()
        {
            est3lem.Opacity = 0;
            daleel.Opacity = 0;
            nobtha.Opacity = 0;
            ab7ath.Opacity = 0;
            khadamatText.Opacity = 0;
            taqdeemText.Opacity = 0;
            orText.Opacity = 0;

            // Zero-length moves place each tile offset from its final spot, e.g. 70 right and 65
            // down, so the next step can slide it home.
            await inquireImage.TranslateTo(70, 65, 0);
            await inquireImage2.TranslateTo(-70, 65, 0);
            await inquireImage3.TranslateTo(70, -65, 0);
            await inquireImage4.TranslateTo(-70, -65, 0);
            await khadamat.TranslateTo(0, 45, 0);
            await azzez.TranslateTo(0, -75, 0);
            // WhenAny resumes as soon as the first one-second animation finishes; the rest keep
            // running while the labels begin fading in.
            await Task.WhenAny(
                inquireImage.TranslateTo(0, 0, 1000, Easing.Linear),
                inquireImage2.TranslateTo(0, 0, 1000, Easing.Linear),
                inquireImage3.TranslateTo(0, 0, 1000, Easing.Linear),
                inquireImage4.TranslateTo(0, 0, 1000, Easing.Linear),
                mapImage.RotateTo(360, 1000, Easing.Linear),
                khadamat.TranslateTo(0, 0, 1000, Easing.Linear),
                azzez.TranslateTo(0, 0, 1000, Easing.Linear)
            ); ;

            // Labels start fully transparent above and fade to opaque over 500 ms.
            await Task.WhenAny(est3lem.FadeTo(1, 500, Easing.CubicIn),
                                 daleel.FadeTo(1, 500, Easing.CubicIn),
                                 nobtha.FadeTo(1, 500, Easing.CubicIn),
                                 ab7ath.FadeTo(1, 500, Easing.CubicIn),
                                 khadamatText.FadeTo(1, 500, Easing.CubicIn),
                                 taqdeemText.FadeTo(1, 500, Easing.CubicIn),
                                 orText.FadeTo(1, 500, Easing.CubicIn));
        }



        public ContentPage searchContacts
        {
            get
            {
                // Every read builds a fresh page, so each push gets its own instance and the
                // backing field only holds the latest one.
                _searchContacts = new SearchContactsView(null);
                return _searchContacts;
            }
        }

        public void showLoading()
        {
            LoadingPopUp.IsVisible = true;
        }
        public void dismissLoading()
        {
            LoadingPopUp.IsVisible = false;
        }

        public ContentPage moamla
        {
            get
            {
                _moamla = new MoamlaView();
                return _moamla;
            }
        }

        public ContentPage research
        {
            get
            {
                _research = new ResearchView(null);
                return _research;
            }
        }
        public ContentPage AdmissionLoginView
        {
            get
            {
                _AdmissionLoginView = new CytaRex.AdmissionLoginView();
                return _AdmissionLoginView;
            }
        }
        public ContentPage map
        {
            get
            {
                _map = new MapView();
                return _map;
            }
        }

        void ResearchTap(object sender, EventArgs args)
        {
            Analytics.TrackEvent("Home-Research_Action");
            // PushAsync is not awaited; the tap handler returns before navigation completes.
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(research);
        }

        void InfoTap(object sender, EventArgs args)
        {
            Analytics.TrackEvent("Home-Info_Action");
            Device.OpenUri(new System.Uri("http://www.university.example/Home.aspx"));
        }

        void ContactsTap(object sender, EventArgs args)
        {
            Analytics.TrackEvent("Home-Search-Contacts_Action");
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(searchContacts);
        }

        void MoamlaTap(object sender, EventArgs args)
        {
            Analytics.TrackEvent("Home-Transaction-inquiry_Action");
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(moamla);
        }

        void MapTap(object sender, EventArgs args)
        {
            Analytics.TrackEvent("Home-Maps_Action");
            Device.OpenUri(new System.Uri("https://www.google.com/maps/d/u/0/viewer?iwloc=lyrftr:msid:201247577675916198390.00049d5876a1c223ad8a9,00049efa7f9ed3c5a9c75,,,0,-31&msa=0&mid=zmTfx_q39WkA.koePdnzb1fk4"));
        }


        private void Button_OnClicked(object sender, EventArgs e)
        {
            // The login dialog is modal, and the master menu is closed so it does not stay open
            // behind it.
            XamarinApplication.MDPage.Detail.Navigation.PushModalAsync(new LoginView(XamarinApplication.s.homeViewModel, XamarinApplication.s.DefaultsInterface));
            XamarinApplication.MDPage.IsPresented = false;
        }
        void TapGestureRecognizer_OnTapped(System.Object sender, System.EventArgs e)
        {
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(AdmissionLoginView);

            XamarinApplication.MDPage.IsPresented = false;
        }
      
        /// <summary>
        /// Returning true consumes the hardware back button, so it never leaves the home screen.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
