/*
 * Shows a list of news items. commonInit makes a NewsListViewModel the binding context, turns its
 * alerts into dialogs and toggles a no-results label when data loads, then starts loading with
 * configureNews. Tapping an item builds a NewsDetailsView and pushes it through iNavigation when
 * one was given, otherwise through the app's master-detail page.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization;
using CytaRex.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Forms
{
    public partial class NewsListView : ContentPage
    {
        NewsListViewModel listViewModel;
        public IFormNavigation iNavigation;
        public event FireLoading fireLoading;
        NewsDetailsView details;
        public delegate void FireLoading(NewsListViewModel listViewModel, Image img);

        public NewsListView(NewsDetailsView details, IFormNavigation iNav)
        {
            commonInit(details);
            iNavigation = iNav;
        }

        /// <summary>
        /// With this constructor iNavigation stays null, so taps use the XamarinApplication.MDPage
        /// fallback.
        /// </summary>
        public NewsListView(NewsDetailsView details)
        {
            commonInit(details);
        }

        void commonInit(NewsDetailsView details)
        {
            Analytics.TrackEvent("News-view");

            this.details = details;
            // Runs before any view-model event is wired, so NoResultLabel already exists when
            // dataLoaded fires.
            InitializeComponent();

            listViewModel = new NewsListViewModel();
            this.BindingContext = listViewModel;

            listViewModel.fireAlert += (title, text) =>
            {
                DisplayAlert(title, text, Localization.Messages1.Accept);
            };

            listViewModel.dataLoaded += () =>
            {
                // A null list and an empty list both show the label. One or more items hide it.
                if (listViewModel.newsItems == null || listViewModel.newsItems.Count <= 0)
                {
                    NoResultLabel.IsVisible = true;
                }
                else
                {
                    NoResultLabel.IsVisible = false;
                }
            };

            listViewModel.showLoadingEvent += (text) =>
            {
            };

            listViewModel.dismissLoadingEvent += () =>
            {
            };

            // Called last, after every handler is subscribed, so events it raises are not lost.
            listViewModel.configureNews();
            
        }

        private void List_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            Analytics.TrackEvent("Select-News-Item-Action");
            var newsDetails = new NewsDetailsView();
            newsDetails.SetModel(e.Item as NewsListViewModel.ListItem);

            if (iNavigation != null)
            {
                iNavigation.PushForm(newsDetails);
            }
            else
            {
                // PushAsync is not awaited, so the method continues before navigation finishes.
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(newsDetails);
            }
            

            // Clearing SelectedItem removes the row highlight after the tap.
            if (e.Item == null)
                return;
 
            ((ListView)sender).SelectedItem = null; //reset selection
        }

    }
}
