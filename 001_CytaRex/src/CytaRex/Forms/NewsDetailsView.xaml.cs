using Microsoft.AppCenter.Analytics;
using CytaRex.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Forms.Controls;

namespace CytaRex.Forms
{
    public partial class NewsDetailsView : ContentPage
    {
        NewsDetailsViewModel viewModel;

        public NewsDetailsView()
        {
            InitializeComponent();
            Analytics.TrackEvent("News-Details-view");
        }



        /// <summary>
        /// Each call builds a new view model and attaches fresh handlers, so the page shows
        /// whatever item was set last.
        /// </summary>
        public void SetModel(NewsListViewModel.ListItem listItem)
        {
            // A null or relative imgURL leaves the image empty, so the view model is still created.
            this.Img.Source = Uri.TryCreate(listItem.imgURL, UriKind.Absolute, out var imgUri) ? ImageSource.FromUri(imgUri) : null;
            
            viewModel = new NewsDetailsViewModel(listItem.url);
            viewModel.dataChangedEvent += (String text) => 
            {
                // The title comes from the view model, while the body text arrives as the event
                // argument.
                Title.Text = viewModel.title;
                Browser.Text = text;
            };
            viewModel.fireAlert += (title, text) =>
            {
                DisplayAlert(title, text, Localization.Messages1.Accept);
            };
        }
	}
}
