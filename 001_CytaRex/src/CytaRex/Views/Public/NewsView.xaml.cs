/*
 * Shows news items from a view model that is built once in the constructor and reloaded each time
 * the page appears, with a loading indicator covering the load, and opens a detail page for a
 * tapped item.
 */
using System;
using Microsoft.AppCenter.Analytics;
using CytaRex.Models.Public;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Public;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Public
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsView : BaseView
    {
        readonly NewsVM newsVM;

        public NewsView()
        {
            try
            {
                InitializeComponent();
                newsVM = new NewsVM();
                BindingContext = newsVM;
                Analytics.TrackEvent("NewsView-View");
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }
        /// <summary>
        /// Declared async void, so nothing awaits it; any exception from the load must be caught
        /// inside this method.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Shown before the awaited load and hidden once it completes, so the indicator
                // spans the whole configureNews call.
                indicatorFrame.IsVisible = true;
                await newsVM.configureNews();
                indicatorFrame.IsVisible = false;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        private async void NewsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // The cast with "as" yields null when the tapped item is not a News, and that null
                // is passed on to the detail page.
                Models.Public.News currentSelectedNews = e.Item as Models.Public.News;
                await Shell.Current.Navigation.PushAsync(new NewsDetailView(currentSelectedNews));
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
