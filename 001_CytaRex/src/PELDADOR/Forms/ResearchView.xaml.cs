/*
 * Runs a research search page. The constructor keeps an optional navigation host and binds a new
 * ResearchViewModel. It routes the view model's alerts to dialogs and pads the site picker per
 * platform. Tapping the picker pushes a SelectSiteMap list of the view model's sites. Choosing a
 * site sets the label text and selectedSite, then pops back. A search shows either an empty popup
 * or a results popup, and tapping a result opens its page in the system browser.
 */
using System;
using PELDADOR.Models;
using CytaRex;
using CytaRex.Localization;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PELDADOR.Forms
{
    public partial class ResearchView : ContentPage
    {
        ResearchViewModel researchViewModel;
        /// <summary>
        /// May be null; every push and pop then falls back to the master-detail page's Detail
        /// navigation stack.
        /// </summary>
        IFormNavigation navigation;
        SelectSiteMap selectSiteMapView;

        public ResearchView(IFormNavigation _navigation)
        {
            navigation = _navigation;
            InitializeComponent();

            Analytics.TrackEvent("Research-View");
            researchViewModel = new ResearchViewModel();
            BindingContext = researchViewModel;
            bindViewModel();

            // On iOS the grid gets a fixed height of 40 and right padding of 5; other platforms
            // get right padding of 20 and keep their default height.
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

        void bindViewModel()
        {
            researchViewModel.dataChangedEvent += () =>
            {

            };
            researchViewModel.fireAlert += (title,alert) =>
            {
                DisplayAlert(title, alert, Messages1.Accept);
            };
        }

        async void SearchBtn_OnTapped(object sender, EventArgs e)
        {
            // Awaited so searchResult is read only after the search finishes; a null result opens
            // neither popup.
            await researchViewModel.search();
            if (researchViewModel.searchResult != null)
            {
                if (researchViewModel.searchResult.Count == 0)
                {
                    EmptyPopUp.IsVisible = true;
                }
                else
                {
                    SearchResultPopup.IsVisible = true;
                }

            }
        }

        void ChooseSite(object sender, EventArgs e)
        {
            // Assumes the tapped StackLayout holds a Label with the type title at index 0 and a
            // Grid at index 1. Tapping toggles that grid's second child, so a second tap hides it
            // again.
            var stk = (StackLayout)sender;
            var result = ((Label)stk.Children[0]).Text;

            researchViewModel.selectTypeWithTitle(result);
            ((Grid)stk.Children[1]).Children[1].IsVisible = !((Grid)stk.Children[1]).Children[1].IsVisible;
        }

        void CancelBtn_OnTapped(object sender, EventArgs e)
        {
            // Hides both popups, whichever one is showing.
            SearchResultPopup.IsVisible = false;
            EmptyPopUp.IsVisible = false;
        }

        void pickerClicked(object sender, EventArgs e)
        {
            // Does nothing when no sites are loaded.
            if (researchViewModel.sites != null && researchViewModel.sites.Count > 0)
            {
                selectSiteMapView = new SelectSiteMap(researchViewModel.sites, "Site_Name");
                // Each tap builds a new list page, so handlers from earlier taps are not added to
                // this one.
                selectSiteMapView.didSelectItemEvent += (Table selectedSiteMap) =>
                {
                    Table site = (Table)selectedSiteMap;
                    SitePickerLabel.Text = site.Site_Name;
                    researchViewModel.selectedSite = site;

                    if (navigation != null)
                    {
                        navigation.popViewController();
                    }
                    else
                    {
                        (XamarinApplication.MDPage.Detail.Navigation).PopAsync();
                    }
                };
                if (navigation != null)
                {
                    navigation.PushForm(selectSiteMapView);
                }
                else
                {
                    (XamarinApplication.MDPage.Detail.Navigation).PushAsync(selectSiteMapView);
                }

            }
        }

        async void Research_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            Table t = (Table)e.Item;
            // The tapped item's site ID, language ID and record ID go into the query string.
            Device.OpenUri(new Uri("http://www.university.example/Show_Res.aspx?Site_ID=" + t.Site_ID + "&lng=" + t.LANG_ID + "&RN=" + t.RID));

        }
        void Editor_OnTextChanged(object sender, TextChangedEventArgs c)
        {
            // Keeps the entry to at most four characters.
            UIHelper.LimitEntryToNumOfCharacters(sender, 4);
        }
    }
}
