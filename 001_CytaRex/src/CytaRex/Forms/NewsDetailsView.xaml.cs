/*
 * Shows one news item. SetModel puts the list item's image on Img and creates a
 * NewsDetailsViewModel from the item's url. It then subscribes so that later data updates fill
 * Title and Browser, and view-model alerts appear as dialogs.
 */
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
        /// Each call replaces viewModel with a fresh instance. The page shows nothing beyond the
        /// image until that view model raises dataChangedEvent.
        /// </summary>
        public void SetModel(NewsListViewModel.ListItem listItem)
        {
            // imgURI is null for a null or relative imgURL, which leaves the image empty.
            this.Img.Source = listItem.imgURI == null ? null : ImageSource.FromUri(listItem.imgURI);
            
            viewModel = new NewsDetailsViewModel(listItem.url);
            viewModel.dataChangedEvent += (String text) => 
            {
                // The title is read from the view model when the event fires, while the body
                // arrives as the event argument.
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
