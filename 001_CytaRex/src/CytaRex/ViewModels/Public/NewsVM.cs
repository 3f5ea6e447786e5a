/*
 * Supplies the news list page. The constructor sets the page title text and header image.
 * configureNews, which the caller must await separately, fetches the feed and copies each item of
 * the feed's first channel into a News model. newsItems is replaced in one assignment after the
 * loop, so the list raises a single change notification.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CytaRex.Services.Common;
using CytaRex.Services.Public;


namespace CytaRex.ViewModels.Public
{
    class NewsVM : BaseViewModel
    {
        private List<Models.Public.News> _newsItems;
        private string _titleTxt;
        private string _titleImgPath;
        public List<Models.Public.News> newsItems
        {
            get
            {
                return _newsItems;
            }
            set
            {
                if (_newsItems != value)
                {
                    _newsItems = value;
                    OnPropertyChanged("newsItems");
                }
            }
        }

        public string titleTxt
        {
            get { return _titleTxt; }
            set { _titleTxt = value; }
        }

        /// <summary>
        /// titleTxt and titleImgPath raise no change notification, so a binding sees only the
        /// values the constructor set before binding.
        /// </summary>
        public string titleImgPath { get => _titleImgPath; set => _titleImgPath = value; }

        public NewsVM()
        {
            try
            {
                titleTxt = Localization.Messages.news;
                titleImgPath = "iphone_cytarex_v08_news.png";
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public async Task configureNews()
        {
            try
            {
                NewsServ NS = new NewsServ();

                List<Models.Public.News> items = new List<Models.Public.News>();
                // The fetched feed replaces the fresh instance; a null result skips the loop and
                // publishes an empty list.
                NS = await NS.GetNews();

                if (NS != null)
                {
                    // Only channels[0] is read; an empty channels array throws into the catch and
                    // leaves newsItems unchanged.
                    for (int i = 0; i < NS.channels[0].items.Length; i++)
                    {
                        Models.Public.News news = new Models.Public.News();

                        news.title = NS.channels[0].items[i].title;
                        news.imageLink = NS.channels[0].items[i].imageLink;
                        news.link = NS.channels[0].items[i].link;
                        news.description = NS.channels[0].items[i].description;
                        news.addedDate = NS.channels[0].items[i].addedDate;

                        items.Add(news);
                    }

                }
                newsItems = items;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }
    }
}
