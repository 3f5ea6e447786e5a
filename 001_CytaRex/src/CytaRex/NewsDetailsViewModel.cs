/*
 * Fetches one news item named by a link URL and exposes its title, raw HTML and date for binding,
 * plus a plain-text version pushed through dataChangedEvent. The constructor starts the fetch
 * without awaiting it, so the properties fill in later. The URL's query string supplies the site,
 * language and content IDs, which are kept in private properties. Failures during the request are
 * logged with App Center and reported through fireAlert with the network error message.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using PELDADOR.Helpers;
using PELDADOR.Models;
using Microsoft.AppCenter.Crashes;
using CytaRex.Helpers;
using CytaRex.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace CytaRex
{
    public class NewsDetailsViewModel : CytaRex.ViewModels.BaseViewModel
    {
        private string _title;
        private string _htmlContent;
        private string _date;

        /// <summary>
        /// These are filled only from the query string in getDetailsForURL. All three must be
        /// non-empty before any request is made.
        /// </summary>
        private string contentID { get; set; }
        private string langID { get; set; }
        private string siteID { get; set; }

        #region data-change
        public delegate void DataChanged(string txt);
        public event DataChanged dataChangedEvent;
        #endregion

        #region Fire-Alert
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;
        #endregion


        public string title
        {
            get
            {
                return _title;
            }
            set
            {
                SetProperty(ref _title, value);
            }
        }

        public string htmlContent
        {
            get
            {
                return _htmlContent;
            }
            set
            {
                SetProperty(ref _htmlContent, value);
            }
        }

        public string date
        {
            get
            {
                return _date;
            }
            set
            {
                SetProperty(ref _date, value);
            }
        }

        /// <summary>
        /// getDetailsForURL is async void, so the constructor returns at its first await, before
        /// the data arrives. The events fire later, from the continuation.
        /// </summary>
        public NewsDetailsViewModel(string itemURL)
        {
            getDetailsForURL(itemURL);
        }

        private async void getDetailsForURL(string url)
        {
            // The URL must contain exactly one '?', which splits it into a path and a query part.
            // Otherwise nothing is parsed or loaded.
            var recieved = url.Split(new string[] { "?" }, StringSplitOptions.None);
            if (recieved != null && recieved.Length == 2)
            {
                recieved = recieved[1].Split(new string[] { "&" }, StringSplitOptions.None);
                // Only a query with exactly three '&'-separated parameters is read. For example,
                // Site_ID=5&Lng=1&CID=42 sets siteID to 5, langID to 1 and contentID to 42.
                if (recieved != null && recieved.Length == 3)
                {
                    foreach (var param in recieved)
                    {
                        var paramArr = param.Split(new string[] { "=" }, StringSplitOptions.None);
                        if (paramArr != null && paramArr.Length == 2)
                        {
                            // Contains matches anywhere in the parameter, value included. The
                            // checks run in this order, so a parameter containing Site_ID is never
                            // taken as Lng or CID.
                            if (param.Contains("Site_ID"))
                            {
                                siteID = paramArr[1];
                            }
                            else if (param.Contains("Lng"))
                            {
                                langID = paramArr[1];
                            }
                            else if (param.Contains("CID"))
                            {
                                contentID = paramArr[1];
                            }
                        }
                    }
                }

                // This check sits outside the three-parameter test. With any other parameter count
                // none of the IDs is set, so the test fails and no request is made.
                if (contentID != null && contentID.Length > 0 && siteID != null && siteID.Length > 0 && langID != null && langID.Length > 0)
                {
                    try
                    {
                        IsLoading = true;

                        var result = await PublicServicesHelper.sharedHelper().GetNewsDetails(siteID, contentID, langID);
                        title = result.Title;
                        htmlContent = result.Content;
                        date = result.Added_Date;

                        var htmlToTextConverter = new HtmlToText();
                        // The converter's output has any remaining tags and &nbsp; entities
                        // removed and is trimmed. Then each run of two or more whitespace
                        // characters becomes one space.
                        var outText = Regex.Replace(Regex.Replace(htmlToTextConverter.ConvertHtml(result.Content), @"<[^>]+>|&nbsp;", "").Trim(), @"\s{2,}", " ");

                        // Subscribers receive the cleaned plain text, while htmlContent keeps the
                        // original markup. IsLoading is cleared only after this call returns.
                        dataChangedEvent(outText);
                        IsLoading = false;
                    }
                    catch (Exception ex)
                    {
                        Crashes.TrackError(ex);
                        IsLoading = false;
                        fireAlert("", Messages.NetworkError);
                    }
                }
            }
        }
    }
}
