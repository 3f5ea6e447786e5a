/*
 * Code-behind for a page with two tabs: a list of questions with answers, and a form for sending a
 * new question tied to a chosen site. The constructor creates the view model, sets it as the
 * binding context and subscribes to its events. Those events show alerts, clear the site label
 * after a question is added, and show or hide the no-result label. The two site pickers each push
 * a selection page built from a view model list. The callback shortens the chosen name, hands the
 * model to the view model and pops the page. Pages are pushed and popped through the injected
 * navigation when it is non-null, otherwise through XamarinApplication.MDPage.Detail.Navigation.
 */
using System;
using PELDADOR.Forms;
using Microsoft.AppCenter.Analytics;
using CytaRex;
using CytaRex.Localization;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace PELDADOR.Forms
{
    public partial class InquiresView : ContentPage
    {

        /// <summary>
        /// Created in the constructor and used by every handler; its events drive label visibility
        /// and alerts.
        /// </summary>
        InquiresViewModel inquiriesViewModel;
        /// <summary>
        /// May be null; the pickers then push and pop on the master-detail page's Detail navigation
        /// stack instead.
        /// </summary>
        IFormNavigation navigation;
        /// <summary>
        /// A new picker page is built on each tap and kept here, so each tap gets its own
        /// didSelectItemEvent subscription.
        /// </summary>
        SelectSiteMap selectSiteMapView_Ask;
        SelectSiteMap selectSiteMapView_View;
        public InquiresView(IFormNavigation _navigation)
        {
            InitializeComponent();
            Analytics.TrackEvent("FAQs-View");
            navigation = _navigation;
            inquiriesViewModel = new InquiresViewModel();
            BindingContext = inquiriesViewModel;
            // Runs after the view model is created and bound, since it subscribes to that
            // instance's events.
            bindViewModel();
        }
        
        void bindViewModel()
        {
            inquiriesViewModel.DataChangedEvent += () =>
            {
                // The general data-changed event gets a handler that does nothing; list visibility
                // is handled by FAQDataChangedEvent instead.
                return;
            };
            inquiriesViewModel.fireAlert += (String title, String text) =>
            {
                DisplayAlert(title, text, CytaRex.Localization.Messages1.Accept);
                return;
            };
            inquiriesViewModel.QuestionAdded += () =>
            {
                // Clears only the label; the view model's selectedSiteMapForAdd is not changed
                // here.
                SitePickerLabel_Ask.Text = "";
            };

            inquiriesViewModel.FAQDataChangedEvent += () =>
            {
                // A null list and an empty list are both treated as no results.
                if (inquiriesViewModel.FAQs == null || inquiriesViewModel.FAQs.Count<=0)
                {
                    NoResultLabel.IsVisible = true;
                }
                else
                {
                    NoResultLabel.IsVisible = false;
                }
            };

            // The same check runs once at setup, because the handler above only runs when the
            // event is raised later.
            if (inquiriesViewModel.FAQs == null || inquiriesViewModel.FAQs.Count <= 0)
            {
                NoResultLabel.IsVisible = true;
            }
            else
            {
                NoResultLabel.IsVisible = false;
            }
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Analytics.TrackEvent("FAQs-View-Open Add Quetsion");
            // Switches to the ask tab by showing its indicator and form and hiding the list; the
            // handler below does the reverse.
            AskMeSelected.IsVisible = true;
            FAQSelected.IsVisible = false;
            Askmeform.IsVisible = true;
            FAQListView.IsVisible = false;
        }
        
        void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            Analytics.TrackEvent("FAQs-View-show Questions");
            AskMeSelected.IsVisible = false;
            FAQSelected.IsVisible = true;
            Askmeform.IsVisible = false;
            FAQListView.IsVisible = true;
        }

        void sendButtonClicked(object sender, EventArgs e)
        {
            inquiriesViewModel.AddQuestion();
        }

        void CancelBtn_OnTapped(object sender, EventArgs e)
        {
            faqAnswerPopup.IsVisible = false;
        }
        
        async void FAQList_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            
            // The answer is read from selectedQuestion only after selectQuestion completes; the
            // cast expects every list item to be a TrimmedQuestion.
            await inquiriesViewModel.selectQuestion((TrimmedQuestion)e.Item);
            PopUpAnswer.Text = inquiriesViewModel.selectedQuestion.faq_anws;
            faqAnswerPopup.IsVisible = true;
        }

        async void pickerClicked_Ask(object sender, EventArgs e)
        {
            // The tap does nothing when the list is null or empty.
            if (inquiriesViewModel.FAQSiteMapForAddList != null && inquiriesViewModel.FAQSiteMapForAddList.Count > 0)
            {
                selectSiteMapView_Ask = new SelectSiteMap(inquiriesViewModel.FAQSiteMapForAddList,
                    "Site_Name");
                selectSiteMapView_Ask.didSelectItemEvent += selectedSiteMap =>
                {
                    Models.Table selectedSiteMapModel = selectedSiteMap;
                    string siteNameShort = selectedSiteMapModel.Site_Name;
                    // Names over 37 characters are cut to their first 35 and get "...", so a
                    // 40-character name becomes 38 characters; names of 36 or 37 are kept whole.
                    if (selectedSiteMapModel.Site_Name.Length > 37)
                    {
                        siteNameShort = selectedSiteMapModel.Site_Name.Substring(0, 35);
                        siteNameShort += "...";
                    }

                    SitePickerLabel_Ask.Text = siteNameShort;
                    inquiriesViewModel.selectedSiteMapForAdd = selectedSiteMapModel;

                    // Pops the picker through the same path that pushed it.
                    if (navigation != null)
                        navigation.popViewController();
                    else
                        XamarinApplication.MDPage.Detail.Navigation.PopAsync();
                };
                // PushForm on the injected navigation is not awaited; only the fallback PushAsync
                // is.
                if (navigation != null)
                    navigation.PushForm(selectSiteMapView_Ask);
                else
                    await XamarinApplication.MDPage.Detail.Navigation.PushAsync(selectSiteMapView_Ask);
            }
        }

        async void pickerClicked_View(object sender, EventArgs e)
        {
            if (inquiriesViewModel.FAQSiteMapForViewList != null && inquiriesViewModel.FAQSiteMapForViewList.Count > 0)
            {
                selectSiteMapView_View = new SelectSiteMap(inquiriesViewModel.FAQSiteMapForViewList,
                    "Site_name");
                selectSiteMapView_View.didSelectItemEvent += selectedSiteMap =>
                {
                    Models.Table selectedSiteMapModel = selectedSiteMap;
                    string siteNameShort = selectedSiteMapModel.Site_name;
                    if (selectedSiteMapModel.Site_name.Length > 37)
                    {
                        siteNameShort = selectedSiteMapModel.Site_name.Substring(0, 35);
                        siteNameShort += "...";
                    }

                    SitePickerLabel_View.Text = siteNameShort;
                    // Unlike the ask picker, the selection goes through selectSiteMapForView
                    // rather than a field assignment.
                    inquiriesViewModel.selectSiteMapForView(selectedSiteMapModel);

                    if (navigation != null)
                        navigation.popViewController();
                    else
                        XamarinApplication.MDPage.Detail.Navigation.PopAsync();
                };
                if (navigation != null)
                    navigation.PushForm(selectSiteMapView_View);
                else
                    await XamarinApplication.MDPage.Detail.Navigation.PushAsync(selectSiteMapView_View);
            }
        }
    }
}
