/*
 * The employee's home page. Its toolbar bell shows an alternate icon while there are unread
 * notifications. The view model's reload event switches the empty placeholders for circulars and
 * decisions. configureData calls GetData and fills three fixed news slots. Tapping a circular or
 * decision opens the full list on the page's own navigation stack, while news and notifications
 * are pushed onto the master-detail Detail page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.Localization;
using PELDADOR.Models;
using PELDADOR.Forms;

namespace CytaRex.Forms
{
    public partial class EmployeeMainView : ContentPage
    {

        ViewModels.Employee.EmployeeMainPageViewModel employeeHomeViewModel;
        /// <summary>
        /// Stops repeated taps from pushing the news list more than once; it is reset each time the
        /// page appears.
        /// </summary>
        bool newsOpened = false;
       
        public EmployeeMainView()
        {
            InitializeComponent();
            employeeHomeViewModel = new ViewModels.Employee.EmployeeMainPageViewModel();
            BindingContext = employeeHomeViewModel;
            var notificationIndicator = new ToolbarItem
            {
                Text = "Notification",
                Icon = "notifications_button.png",
                Command = new Command(ToolbarItem_Clicked),

            };
            ToolbarItems.Add(notificationIndicator);
            employeeHomeViewModel.showNotificationIndicator += delegate (int unRedMsgs)
            {

                // A count above zero selects notifications_button1.png; zero or less restores
                // notifications_button.png.
                if (unRedMsgs > 0)
                    notificationIndicator.Icon = "notifications_button1.png";
                else
                    notificationIndicator.Icon = "notifications_button.png";
            };
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Employee-Home");
            employeeHomeViewModel.fireAlert += delegate (string title, string text)
            {
                DisplayAlert(title, text, "موافق");
            };
            employeeHomeViewModel.reload += delegate() {
                // A null or empty list shows its placeholder: two circulars and null decisions
                // leave only EmptyDecisions visible.
                EmptyCirculars.IsVisible = employeeHomeViewModel.circulars == null || employeeHomeViewModel.circulars.Count == 0;
                EmptyDecisions.IsVisible = employeeHomeViewModel.decisions == null || employeeHomeViewModel.decisions.Count == 0;
            };
            configureData();
        }

       async  void configureData()
        {
            employeeHomeViewModel.GetData();
            List<News> news = await employeeHomeViewModel.GetNews();
            // Only the first three news items fill slots; an image appears only when its string is
            // an absolute URI, otherwise the slot is cleared.
            for (int i = 0; i < news.Count; i++)
            {
                if (i == 0)
                {
                    lbl.Text = news[i].title;
                    newsImg.Source = (Uri.TryCreate(news[i].image, UriKind.Absolute, out var imgUri) ? ImageSource.FromUri(imgUri) : null);
                }
                else if (i == 1)
                {
                    lbl1.Text = news[i].title;
                    newsImg1.Source = (Uri.TryCreate(news[i].image, UriKind.Absolute, out var imgUri) ? ImageSource.FromUri(imgUri) : null);
                }
                else if (i == 2)
                {
                    lbl2.Text = news[i].title;
                    newsImg2.Source = (Uri.TryCreate(news[i].image, UriKind.Absolute, out var imgUri) ? ImageSource.FromUri(imgUri) : null);
                }
            }

        }

        protected async override void OnAppearing()
        {
            // Re-enables the news tap after returning to this page.
            newsOpened = false;
            employeeHomeViewModel.getUnReadCount();
        }

        void NewsTapped(object sender, EventArgs e)
        {

            if (newsOpened == false)
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Employee-Home-News-Action");
                NewsListView newPage = new NewsListView(new NewsDetailsView());
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(newPage);
                newsOpened = true;
            }
        }

          public  void OnCircularsAndDecisionsSelection(object sender, ItemTappedEventArgs e)
        {
            // Clearing SelectedItem lets the same row be tapped again and removes the highlight.
            Navigation.PushAsync(new Views.Employee.CircularsAndDecisionsView());
            ((ListView)sender).SelectedItem = null;
        }
        void ToolbarItem_Clicked()
        {
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new NotificationCenterView());
        }
        protected override bool OnBackButtonPressed()
        {
            // Consumes the hardware back press so this home page stays on screen.
            return true;
        }

    }

}
