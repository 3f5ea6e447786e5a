/*
 * Shows a contact-search page: the user picks a site from a list loaded by the view model, then
 * runs a search whose outcome the view model reports back through events. The page handles those
 * events by showing alerts and switching between a results popup and an empty-result popup. Site
 * selection pushes a SelectSiteMap page, stores the chosen entry on the view model and pops back.
 * Navigation goes through the injected IFormNavigation when there is one, otherwise through the
 * master-detail page's Detail navigation stack.
 */
using PELDADOR.Models;
using Plugin.Media;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

using Microsoft.AppCenter.Analytics;

namespace CytaRex
{
    public partial class SearchContactsView : ContentPage
    {
        private SearchContactsViewModel searchContactViewModel;
        private IFormNavigation navigation;
        private SelectSiteMap selectSiteMapView;

        /// <summary>
        /// _navigation may be null; every push and pop below then falls back to
        /// XamarinApplication.MDPage.Detail.Navigation.
        /// </summary>
        public SearchContactsView(IFormNavigation _navigation)
        {
            InitializeComponent();
            Analytics.TrackEvent("Search-Contacts-view");

            navigation = _navigation;
            searchContactViewModel = new SearchContactsViewModel();
            BindingContext = searchContactViewModel;
            // Handlers are attached before getSiteMap is called, so any alert or event it raises
            // already reaches this page.
            bindViewModel();
            searchContactViewModel.getSiteMap();
        }

        private void bindViewModel()
        {
            searchContactViewModel.DataChangedEvent += () =>
            {
            };

            this.searchContactViewModel.fireAlert += (String title, String text) =>
            {
                this.DisplayAlert(title, text, Localization.Messages.Cancel);
            };

            // Exactly one popup is made visible: true shows the results popup, false shows the
            // empty-result popup.
            this.searchContactViewModel.showResult += (bool show) =>
            {
                EmptyPopUp.IsVisible = !show;
                SearchResultPopup.IsVisible = show;

            };

            this.searchContactViewModel.clearData += () =>
            {
            };

            // Picker padding differs by platform; only iOS also fixes the grid height at 40.
            if (Device.OS == TargetPlatform.iOS)
            {
                PickerGrid.HeightRequest = 40;
                PickerGrid.Padding = new Thickness(0, 0, 5, 0);
            }
            else
            {
                PickerGrid.Padding = new Thickness(0, 0, 20, 0);
            }
        }

        void SearchClicked(object sender, EventArgs e)
        {
            searchContactViewModel.searchContacts();
        }

        /// <summary>
        /// Hides both popups whichever one is showing.
        /// </summary>
        void CancelBtn_OnTapped(object sender, EventArgs e)
        {
            SearchResultPopup.IsVisible = false;
            EmptyPopUp.IsVisible = false;
        }
        void Mail_OnTapped(object sender, EventArgs e)
        {
            // Assumes the tap recognizer is attached to a Label; empty or null text opens nothing.
            Label s = (Label)sender;
            if (!string.IsNullOrEmpty(s.Text))
            {
                Device.OpenUri(new Uri("mailto:" + s.Text));

            }
        }
        void pickerClicked(object sender, System.EventArgs e)
        {

            // Taps do nothing until the site list has loaded with at least one entry; each tap
            // builds a new SelectSiteMap page.
            if (searchContactViewModel.siteMapList != null && searchContactViewModel.siteMapList.Count > 0)
            {
                selectSiteMapView = new SelectSiteMap(searchContactViewModel.siteMapList, "Site_Name");
                // After a selection the label and the view model are updated, then the picker page
                // is popped along the same navigation path that pushed it.
                selectSiteMapView.didSelectItemEvent += delegate (Table selectedSiteMap)
                {
                    Table _selectedSiteMap = selectedSiteMap;
                    SitePickerLabel.Text = _selectedSiteMap.Site_Name;
                    searchContactViewModel.selectedSiteMap = _selectedSiteMap;
                    if (navigation != null)
                    {
                        navigation.popViewController();
                    }
                    else
                    {
                        XamarinApplication.MDPage.Detail.Navigation.PopAsync();
                    }
                };
                if (navigation != null)
                {
                    navigation.PushForm(selectSiteMapView);
                }
                else
                {
                    XamarinApplication.MDPage.Detail.Navigation.PushAsync(selectSiteMapView);
                }
            }

        }

    }
    /// <summary>
    /// List cell showing right-aligned white text on a transparent background.
    /// </summary>
    public class CustomCell : ViewCell
    {
        public Label textLabel { get; set; }
        public CustomCell()
        {
            var stackLayout = new StackLayout
            {
                Padding = new Thickness(10)
            };

            textLabel = new Label();
            // The binding path is read from the static SelectSiteMap.propertyName when each cell
            // is built, so it must already hold the display property's name.
            textLabel.SetBinding(Label.TextProperty, SelectSiteMap.propertyName);
            stackLayout.BackgroundColor = Color.Transparent;
            textLabel.TextColor = Color.White;
            textLabel.SetValue(Label.XAlignProperty, TextAlignment.End);
            stackLayout.Children.Add(textLabel);

            View = stackLayout;

        }
    }
}
