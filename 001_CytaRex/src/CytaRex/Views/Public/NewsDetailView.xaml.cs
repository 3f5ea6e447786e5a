/*
 * Code-behind page for one news item that builds its controls, binds a details view model wrapping
 * the given news model, and records an analytics view event.
 */
using CytaRex.Services.Common;
using CytaRex.ViewModels.Public;
using CytaRex.Models.Public;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Public
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsDetailView : ContentPage
    {
        public NewsDetailView(Models.Public.News NewsModel)
        {
            try
            {
                InitializeComponent();
                BindingContext = new ViewModels.Public.NewsDetailsViewModel(NewsModel);

                Analytics.TrackEvent("NewsDetailView-View");
            }
            catch (System.Exception exp)
            {
                // The exception is not rethrown, so the page is still constructed even when setup
                // fails partway.
                ExceptionHandler.ExcCatch(exp);
            }
        }
    }
}
