/*
 * Switches the page between a FAQ list and an ask-a-question form, with a shared loading
 * indicator. One FAQViewModel, created in the constructor and used as the binding context, backs
 * both panels. The constructor loads data for the form and highlights the ask-me button. Each tab
 * button restyles both buttons, swaps which panel is visible and asks the view model for that
 * panel's data. Tapping a FAQ stores it on the view model before its details are fetched, and
 * every handler passes exceptions to ExceptionHandler.ExcCatch.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.ViewModels.Public;
using CytaRex.Models.Public;
using CytaRex.Services.Common;
using Microsoft.AppCenter.Analytics;

namespace CytaRex.Views.Public
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FAQsView : BaseView
    {
        /// <summary>
        /// Shared by all handlers; as the binding context, its property changes reach the XAML
        /// bindings.
        /// </summary>
        private FAQViewModel FAQViewModel;

        public FAQsView()
        {
            try
            {
                InitializeComponent();
                FAQViewModel = new FAQViewModel();
                // Set before getSiteMapForAddList, so the bindings already point at the view model
                // that call works on.
                this.BindingContext = FAQViewModel;
                FAQViewModel.getSiteMapForAddList();

                Analytics.TrackEvent("FAQsView-View");

                // Same colours as AskMeBtn_Clicked, so the page opens with the highlight matching
                // the data loaded just above.
                FaqBtn.BackgroundColor = (Color)Application.Current.Resources["WhiteAndDarkGray"];
                AskMeBtn.BackgroundColor = (Color)Application.Current.Resources["GreanColor"];
                FaqBtn.TextColor = (Color)Application.Current.Resources["GreanColor"];
                AskMeBtn.TextColor = (Color)Application.Current.Resources["WhiteColor"];
            }
            catch (Exception error)
            {
                ExceptionHandler.ExcCatch(error);
            }
        }

        private void FaqBtn_Clicked(object sender, EventArgs e)
        {
            try
            {


                FaqBtn.BackgroundColor = (Color)Application.Current.Resources["GreanColor"];
                AskMeBtn.BackgroundColor = (Color)Application.Current.Resources["WhiteAndDarkGray"];
                AskMeBtn.TextColor = (Color)Application.Current.Resources["GreanColor"];
                FaqBtn.TextColor = (Color)Application.Current.Resources["WhiteColor"];
                askMeScrollView.IsVisible = false;
                FAQListView.IsVisible = true;
                indicatorFrame.IsVisible = true;
              
                // Runs on every click of this button, so the FAQ list is fetched again each time
                // the tab is chosen.
                FAQViewModel.getSiteMapForViewList();
                indicatorFrame.IsVisible = false;




            }
            catch (Exception error)
            {
                ExceptionHandler.ExcCatch(error);
            }
        }

        private void AskMeBtn_Clicked(object sender, EventArgs e) 
        {
            try
            {


                    

                FaqBtn.BackgroundColor = (Color)Application.Current.Resources["WhiteAndDarkGray"];
                AskMeBtn.BackgroundColor = (Color)Application.Current.Resources["GreanColor"];
                FaqBtn.TextColor = (Color)Application.Current.Resources["GreanColor"];
                AskMeBtn.TextColor = (Color)Application.Current.Resources["WhiteColor"];
                FAQListView.IsVisible = false;
                askMeScrollView.IsVisible = true;
                indicatorFrame.IsVisible = true;
               
                // Runs on every click of this button, so the form's data is fetched again each
                // time the tab is chosen.
                FAQViewModel.getSiteMapForAddList();
                indicatorFrame.IsVisible = false;





            }
            catch (Exception error)
            {
                ExceptionHandler.ExcCatch(error);
            }
        }

        private async void FAQListView_ItemTapped(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // When the selection is cleared, or the item is not a FAQModel, FirstOrDefault or
                // the as cast gives null, and that null is stored as selectedQuestion.
                FAQViewModel.selectedQuestion = e.CurrentSelection.FirstOrDefault() as FAQModel;
                // Awaited inside the try, so exceptions from the fetch are caught here, which
                // matters because async void handlers cannot return them to a caller.
                await FAQViewModel.getSelectedQuestionDetails();
            }
            catch (Exception error)
            {
                ExceptionHandler.ExcCatch(error);
            }
        }

        private void BackBtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Only hides the detail panel; selectedQuestion on the view model is left as it
                // was.
                scrollViewQuestionDetail.IsVisible = false;
            }
            catch (Exception error)
            {
                ExceptionHandler.ExcCatch(error);
            }
        }

        private void sendBtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                indicatorFrame.IsVisible = true;
                // Adds the question from whatever form values the view model holds through its
                // bindings.
                FAQViewModel.AddQuestion();
                indicatorFrame.IsVisible = false;
            }
            catch (Exception error)
            {
                ExceptionHandler.ExcCatch(error);
            }
        }

    }
}
