/*
 * Loads one news article for the details page. The constructor that takes a News item pulls three
 * query parameters (site, language and content IDs) out of the item's link and requests the full
 * article with them. Title, date, image and body are then published through change-notifying
 * properties. The body is first set to the raw HTML and then replaced by a plain-text version, so
 * bindings see two updates. The parameterless constructor leaves every property null.
 */
using System;
using System.Text.RegularExpressions;
using CytaRex.Services.Common;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.ViewModels.Public
{
    class NewsDetailsViewModel : BaseViewModel
    {
        private string _title;
        private string _htmlContent;
        private string _date;
        private string _imgLink;

        /// <summary>
        /// Filled only by parsing the article link; all three must be non-empty before the details
        /// request is made.
        /// </summary>
        private string contentID { get; set; }
        private string langID { get; set; }
        private string siteID { get; set; }
        public string title
        {
            get { return _title; }
            set
            {
                // Notifies only on a real change, so setting the same title twice raises one
                // event.
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("title");
                }
            }
        }

        public string htmlContent
        {
            get { return _htmlContent; }
            set
            {
                if (_htmlContent != value)
                {
                    _htmlContent = value;
                    OnPropertyChanged("htmlContent");
                }
            }
        }

        public string date
        {
            get { return _date; }
            set
            {
                if (_date != value)
                {
                    _date = value;
                    OnPropertyChanged("date");
                }
            }
        }
        public string imgLink
        {
            get { return _imgLink; }
            set
            {
                if (_imgLink != value)
                {
                    _imgLink = value;
                    OnPropertyChanged("imgLink");
                }
            }
        }

        public NewsDetailsViewModel(Models.Public.News NewsModel)
        {
            try
            {
                getDetailsForURL(NewsModel);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        public NewsDetailsViewModel()
        {

        }
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;


        /// <summary>
        /// The link must contain exactly one "?", followed by exactly three "&amp;"-separated pairs
        /// that each contain exactly one "="; any other shape leaves the IDs unset and nothing is
        /// loaded. For "...?Site_ID=3&amp;Lng=ar&amp;CID=77" this yields siteID "3", langID "ar"
        /// and contentID "77".
        /// </summary>
        async void getDetailsForURL(Models.Public.News NewsModel)
        {
            try
            {
                string[] firstStringArr = NewsModel.link.Split(new string[] { "?" }, StringSplitOptions.None);
                if (firstStringArr != null)
                {
                    if (firstStringArr.Length == 2)
                    {
                        string[] secsStringArr = firstStringArr[1].Split(new string[] { "&" }, StringSplitOptions.None);
                        if (secsStringArr != null)
                        {
                            if (secsStringArr.Length == 3)
                            {
                                foreach (string item in secsStringArr)
                                {
                                    string[] thirdStringArr = item.Split(new string[] { "=" }, StringSplitOptions.None);
                                    if (thirdStringArr != null)
                                    {
                                        if (thirdStringArr.Length == 2)
                                        {
                                            // Keys are matched by substring within the whole pair,
                                            // in this order, and only the two listed casings of
                                            // each key are recognised. The text after "=" is used
                                            // as is, without URL decoding.
                                            if (item.Contains("Site_ID") || item.Contains("site_id"))
                                            {
                                                siteID = thirdStringArr[1];
                                            }
                                            else if (item.Contains("Lng") || item.Contains("lng"))
                                            {
                                                langID = thirdStringArr[1];
                                            }
                                            else if (item.Contains("CID") || item.Contains("cid"))
                                            {
                                                contentID = thirdStringArr[1];
                                            }
                                        }
                                    }

                                }
                            }

                        }
                        if (contentID != null && contentID.Length > 0)
                        {
                            if (siteID != null && siteID.Length > 0)
                            {
                                if (langID != null && langID.Length > 0)
                                {
                                    try
                                    {

                                        // The result is used without a null check; a null result
                                        // throws into the inner catch and leaves the properties
                                        // unset.
                                        Models.Public.NewsDetail NewsDetails = await Services.Public.PublicServ.sharedServices().GetNewsDetails(siteID, contentID, langID);


                                        title = NewsDetails.Title;
                                        htmlContent = NewsDetails.Content;
                                        date = NewsDetails.Added_Date;
                                        imgLink = NewsModel.imageLink;

                                        Helpers.HtmlToText htt = new Helpers.HtmlToText();
                                        // The HTML is converted to text, then leftover tags and
                                        // "&nbsp;" are removed, the result is trimmed, and runs of
                                        // two or more whitespace characters become a single space.
                                        string text = Regex.Replace(Regex.Replace(htt.ConvertHtml(NewsDetails.Content), "<[^>]+>|&nbsp;", "").Trim(), @"\s{2,}", " ");
                                        // Replaces the raw HTML assigned just above, so the page
                                        // ends up showing plain text.
                                        htmlContent = text;

                                    }
                                    catch (Exception ex)
                                    {
                                        ExceptionHandler.ExcCatch(ex);

                                        // Clears the base class's loading flag when fetching or
                                        // converting the article fails.
                                        IsLoading = false;
                                    }
                                }
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                IsLoading = false;
            }

        }


    }
}
