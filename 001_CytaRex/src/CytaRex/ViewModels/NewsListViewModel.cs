/*
 * Prepares the news list screen. The constructor sets the title text and image, and configureNews
 * fetches items through NewsViewModel, maps each News into a ListItem, publishes the list and
 * raises dataLoaded. A loading overlay is shown before the fetch and dismissed after the list is
 * set. selectItemAtIndex passes a chosen row to itemSelectedEvent, so newsItems must already have
 * been filled by configureNews.
 */
using CytaRex.Localization;
using CytaRex.Helpers;
using PELDADOR.Helpers;
using PELDADOR.Models;
using System;
using System.Collections.Generic;

namespace CytaRex.ViewModels
{
    public class NewsListViewModel : BaseViewModel
    {
        #region NewsListViewModel ListItem class
        /// <summary>
        /// Row model for one news entry. Every row gets the same titleNewsImg icon, while imgURL
        /// keeps the raw image text and imgURI holds it parsed.
        /// </summary>
        public class ListItem
        {
            public string titleNews { get; set; }
            public string titleNewsImg { get; set; }
            public string desc { get; set; }
            public string date { get; set; }
            public string url { get; set; }
            public string imgURL { get; set; }
            public Uri imgURI { get; set; }
        }
        #endregion

        public delegate void FireAlert(string title, string alert);
        public delegate void DataLoaded();
        public delegate void itemSelectedDelegate(ListItem item);

        public event FireAlert fireAlert;
        public event DataLoaded dataLoaded;
        public event itemSelectedDelegate itemSelectedEvent;

        private List<ListItem> _newsItems;
        public List<ListItem> newsItems
        {
            get => _newsItems;
            set
            {
                SetProperty(ref _newsItems, value);
            }
        }

        private string _titleTxt = null;
        public string titleTxt
        {
            get => _titleTxt;
            set
            {
                SetProperty(ref _titleTxt, value);
            }
        }

        private string _titleImgPath = null;
        public string titleImgPath
        {
            get => _titleImgPath;
            set
            {
                SetProperty(ref _titleImgPath, value);
            }
        }

        #region CTORS
        public NewsListViewModel()
        {
            titleTxt = Messages.news;
            titleImgPath = "iphone_cytarex_v08_news.png";
        }
        #endregion
        #region NewsListViewModel functions

        /// <summary>
        /// Rows keep the order returned by GetNews. newsItems is assigned once, after the whole
        /// list is built, so a listener is never given a partly filled list.
        /// </summary>
        public async void configureNews()
        {
            IsLoading = true;
            showLoading(Messages1.LoadingMessage);
            var newsViewModel = new NewsViewModel();
            var retItems = new List<ListItem>();

            List<News> news = await newsViewModel.GetNews();
            for (int i = 0; i < news.Count; i++)
            {
                var listItem = new ListItem();
                listItem.titleNews = news[i].title;
                listItem.titleNewsImg = "news.png";
                listItem.url = news[i].link;
                listItem.desc = news[i].description;
                listItem.imgURL = news[i].image;
                // A null or relative image address leaves imgURI null, so the method still reaches
                // the point where the loading overlay is dismissed.
                listItem.imgURI = Uri.TryCreate(news[i].image, UriKind.Absolute, out var imgUri) ? imgUri : null;
                retItems.Add(listItem);
            }
            newsItems = retItems;
            IsLoading = false;
            dismissLoading();
            dataLoaded();
        }

        /// <summary>
        /// index is a zero-based position in newsItems, matching the order built in configureNews;
        /// for example, index 0 passes the first news entry.
        /// </summary>
        public void selectItemAtIndex(int index)
        {
            itemSelectedEvent(newsItems[index]);
        }
        #endregion
    }
}
