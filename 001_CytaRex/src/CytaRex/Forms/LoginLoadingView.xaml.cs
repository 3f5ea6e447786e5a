using System;
using System.Threading.Tasks;
using PELDADOR.DataService;
using PELDADOR.Forms;
using CytaRex.Interfaces;
using CytaRex.Models;
using CytaRex.ViewModels;
using CytaRex.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;

namespace CytaRex.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginLoadingView : ContentPage
    {

        public event HomeViewModel.ReloadDelegate reloadData;

        private HomeViewModel _homeViewModel;

        public IDefaultsInterface DefaultsInterface { get; set; }

        private Sidemenu _sidemenu;

        public static MasterDetailPage MDPage;

        public LoginLoadingView()
        {
            
            NavigationPage.SetHasNavigationBar(this, false);     // to dissable the header 

            InitializeComponent();

            timeOut();
            
            // Only the loss of connection is handled; regaining it pushes or pops nothing here.
            CrossConnectivity.Current.ConnectivityChanged += Current_ConnectivityChanged;
        }

        private async void Current_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (!e.IsConnected)
            {
                await Navigation.PushModalAsync(new  NoInternetConnectionView());
            }
        }
        
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            
            // ConnectivityChanged fires only on a change, so this catches a device that is already
            // offline when the page appears.
            if (!CrossConnectivity.Current.IsConnected)
            {
                await Navigation.PushModalAsync(new  NoInternetConnectionView());
                return;
            }
        }
        
        public void timeOut()
        {
            // Started from the constructor, so the 35 seconds count from page creation, not from
            // when it appears. Returning false makes the callback run only once, so the message
            // and button are shown a single time.
            Device.StartTimer(new TimeSpan(0, 0, 35), () =>
            {
                activityindicator.IsVisible = false;
                activitylabel.IsVisible = false;
                TimeoutLabel.IsVisible = true;
                TimeoutButton2.IsVisible = true;
                return false; // True = Repeat again, False = Stop the timer
            });
        }

        async Task TimeoutButton_Clicked(object sender, EventArgs e)
        {
            activityindicator.IsVisible = true;
            activitylabel.IsVisible = true;
            TimeoutLabel.IsVisible = false;
            TimeoutButton2.IsVisible = false;
            XamarinApplication.MDPage.Detail = new NavigationPage(new LoginLoadingView());
            await UserHelper.sharedHelper().configureApplicationUser(UserHelper.sharedInterface);
        }

        

        private void TimeoutButton2_Clicked(object sender, EventArgs eventArgs)
        {
            // Swaps the detail page for the main screen, so the user can leave without waiting for
            // the sign-in data to finish loading.
            XamarinApplication.MDPage.Detail = new NavigationPage(new MainView());
        }
    }
}
