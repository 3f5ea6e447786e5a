/*
 * Code-behind for a search page: the constructor binds a fresh ResearchViewModel and logs a view
 * event, and the search button handler shows a loading frame, awaits the view model's search, then
 * either alerts on an empty list or appends a result view. Exceptions in both paths go to
 * ExceptionHandler.
 */
using CytaRex.Services.Common;
using CytaRex.ViewModels.Public;
using CytaRex.Views.Common;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;
using CytaRex.Models.Public;

namespace CytaRex.Views.Public
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResearchView : BaseView
    {
        private ViewModels.Public.ResearchViewModel researchVM;
        public ResearchView()
        {
            try
            {
                InitializeComponent();
                researchVM = new ViewModels.Public.ResearchViewModel();
                BindingContext = researchVM;
                Analytics.TrackEvent("ResearchView-View");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private async void searchBtn_Clicked(object sender, EventArgs e)
        {
            try
            {
                indicatorFrame.IsVisible = true;

                // A null result skips both branches, so only the indicator is hidden.
                List<ResearchModel> SearchResults = await this.researchVM.search();

                if (SearchResults != null)
                {
                    if (SearchResults.Count == 0)
                    {
                        await DisplayAlert("لا يوجد نتائج", "الرجاء التأكُد من المدخلات", "حسناً");
                    }
                    else if (SearchResults.Count > 0)
                    {
                        // Each non-empty search appends another result view; earlier ones are not
                        // removed.
                        searchResultStackLayout.Children.Add(new ReasearchResultCView());
                    }
                }
                indicatorFrame.IsVisible = false;
            }
            catch (Exception ex)
            {
                // Hidden here too so that a failed search does not leave the indicator showing.
                indicatorFrame.IsVisible = false;
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
