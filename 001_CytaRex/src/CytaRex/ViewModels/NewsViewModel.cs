/*
 * Loads news from the public services RSS feed and copies each item of the first channel into a
 * News object holding its title, description, link and image. GetNews rebuilds the list on each
 * call and returns it. A failed load is logged to App Center Crashes, and the method returns
 * whatever was copied before the failure.
 */
using System;
using CytaRex.Localization;
using PELDADOR.Helpers;
using PELDADOR.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;

namespace CytaRex.ViewModels
{
    public class NewsViewModel : BaseViewModel
    {
        private List<News> _news = null;
        private PublicServicesHelper publicservicesHelper = null;
        //Events
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;
        public List<News> news
        {
            get { return _news; }
            set
            {
                SetProperty(ref _news, value);
            }
        }
        public NewsViewModel()
        {
            this.publicservicesHelper = new PublicServicesHelper();
            this.ShowNoResult = false;
        }
        public bool ShowNoResult { get; set; }
        /// <summary>
        /// Reads channels[0] only. An RSS result with no channels throws inside the try, so the
        /// caller gets the empty list. A null feed also yields an empty list.
        /// </summary>
        public async Task<List<News>> GetNews()
        {
            
            try
            {
                this._news = new List<News>();

                Rss rss = await new PublicServicesHelper().GetNews();
                int incr = 0;
                if(rss != null)
                {
                    foreach (Item item in rss.channels[0].items)
                    {
                        // incr tracks the index of the News just added. The post-increment on the
                        // image line moves it on after the fourth field is set.
                        this._news.Add(new News());
                        this._news[incr].title = item.title;
                        this._news[incr].description = item.description;
                        this._news[incr].link = item.link;
                        this._news[incr++].image = item.imageLink;
                    }
                }
           
      
            }

           
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
            }
            return _news;
        }
       
    }
}
