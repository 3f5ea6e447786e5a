/*
 * Client for the public web services. Most methods build a form-style parameter string, post it
 * through the shared NetworkService, cut the payload out of the XML-wrapped reply with getJSON and
 * map it with Json.NET onto the Table and RootObject models. Some endpoints return a bare JSON
 * array, which is wrapped as {Table: ...} before deserializing; others already carry a Table
 * property. No method here catches exceptions, so network, parsing and index errors reach the
 * caller. GetSiteMap also keeps its last result in FAQSiteMap, and sharedHelper hands out one
 * static instance.
 */
using PELDADOR.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net;
using System.Text.RegularExpressions;
using CytaRex.Interfaces;
using CytaRex.Helpers;
using CytaRex;

namespace PELDADOR.Helpers
{
    public class PublicServicesHelper : PELDADOR.Core.Helpers.BaseHelper
    {

        /// <summary>
        /// Sent as the pass field by the site map, contact search, contact, research and
        /// news-detail requests, and by every DoctorServicesHelper request.
        /// </summary>
        public const string PASS = "YOUR_SERVICE_PASSWORD";
        /// <summary>
        /// Used by ViewFAQSite. Other calls hard-code AR or, in GetNewsDetails, take a parameter of
        /// the same name that hides this constant.
        /// </summary>
        public const string LANG_ID = "AR";
        private INetworkService networkService;
        public delegate void FireAlert(string title, string alert);
		public event FireAlert fireAlert;
		/// <summary>
		/// Holds the list from the most recent GetSiteMap call, including the inserted all-sites
		/// row when one was requested; it is null until the first call.
		/// </summary>
		public List<Table> FAQSiteMap { get; set; }
        /// <summary>
        /// Created once at type initialization; sharedHelper returns it every time, so FAQSiteMap
        /// and fireAlert subscribers are shared.
        /// </summary>
        private static readonly PublicServicesHelper sharedServiceHelper = new CytaRex.Services.Public.PublicServ();

        public static PublicServicesHelper sharedHelper()
        {
            return sharedServiceHelper;
        }

		public PublicServicesHelper()
		{
		}

        public async Task<Rss> GetNews()
        {
            // News is fetched with GET and parsed as RSS XML rather than through getJSON; a null
            // reply returns null.
            var rssResult = await NetworkService.sharedService().Get(ServiceUrls.PELDADORNews);
            if (rssResult != null)
            {
                Rss rssData = await Rss.FromXmlString(rssResult);
                return rssData;
            }
            return null;
        }

        public async Task<List<Table>> GetSiteMap(bool allSites, string allSitesValue)
        {
            // The language is fixed to AR and parent_id is sent empty.
            var parms = "lang=AR&parent_id=&pass="+PASS;
            var data = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetSiteMap, parms);
            
            data = getJSON(data);
            // The endpoint yields a bare JSON array, so it is wrapped into an object with a Table
            // property to match RootObject: "[{...}]" becomes "{Table:[{...}]}".
            data = "{Table:" + data + "}";
            var siteMapResult = JsonConvert.DeserializeObject<RootObject>(data).Table;

            if (allSites)
            {
                // When allSites is set, a synthetic row carrying allSitesValue as its Site_ID and
                // a fixed Arabic name is inserted at index 0, ahead of the server rows.
                Table table = new Table();
                table.Site_Name = "جميع الجهات";
                table.Site_ID = allSitesValue;
                siteMapResult.Insert(0, table);
            }
            
            FAQSiteMap = siteMapResult;

            return siteMapResult;
        }

        public async Task<List<Table>> SearchContacts(string name, string ext, Table siteMap)
        {
            string parms = "Site_ID=" + WebUtility.UrlEncode(siteMap.Site_ID) + "&LANG_ID=AR&Name=" + WebUtility.UrlEncode(name) + "&Ext=" + WebUtility.UrlEncode(ext) + "&Pass=" + PASS;
            var data = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORSearchContacts, parms);
            // An empty reply returns null before getJSON runs, and so does an empty result list
            // below, so callers must treat null as no matches.
            if (data == "")
                return null;
            
            data = getJSON(data);
            data = "{Table:" + data + "}";
            var searchContactsResult = JsonConvert.DeserializeObject<RootObject>(data).Table;
            if (searchContactsResult.Count == 0)
                return null;
            foreach (Table tab in searchContactsResult)
            {
                // Names are HTML-decoded first and then stripped of every <...> tag, so
                // "&lt;b&gt;Sales&lt;/b&gt;" ends as "Sales".
                tab.Name = Regex.Replace(WebUtility.HtmlDecode(tab.Name), "<[^>]*>", string.Empty);
                // A name over 25 characters keeps its first 25 plus "...", so a 30-character name
                // becomes 28 characters.
                if (tab.Name.Length > 25)
                    tab.Name = tab.Name.Substring(0, 25) + "...";
            }
            return searchContactsResult;
        }

        public async Task<bool> contactUS(string name, string email, string message)
        {
            var parms = "Name=" + WebUtility.UrlEncode(name) + "&Email=" + WebUtility.UrlEncode(email) + "&Msg=" + WebUtility.UrlEncode(message) + "&pass=" + PASS;
            var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORContactUS, parms);
            // Success is a substring test: any reply containing lowercase "true" counts, while a
            // reply of "True" would count as failure.
            if (result.Contains("true"))
                return true;
            return false;
        }
        
        public async Task<List<Table>> ViewFAQSite()
        {
            // This reply is deserialized directly, so it must already be an object with a Table
            // property, unlike GetSiteMap's bare array.
            var parms = "LangID=" + LANG_ID;
            var data = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORViewFAQSite, parms);
            data = getJSON(data);
            return JsonConvert.DeserializeObject<RootObject>(data).Table;
        }

        public async Task<List<Table>> ViewSiteQuestions(string siteID)
        {
            var parms = "SiteID=" + WebUtility.UrlEncode(siteID);
            var data = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORViewSiteQuest, parms);
            data = getJSON(data);
            return JsonConvert.DeserializeObject<RootObject>(data).Table;
        }

        public async Task<Table> ViewQuestion(string questionID)
        {
            var parms = "QuestID=" + WebUtility.UrlEncode(questionID);
            var data = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORViewQuestion, parms);
            data = getJSON(data);
            // Returns the first row; an empty Table throws ArgumentOutOfRangeException to the
            // caller.
            return JsonConvert.DeserializeObject<RootObject>(data).Table[0];
        }
        
        public async Task<bool> addQuestion(string site_ID, string name, string mail, string cat_ID, string emp_No, string question, string mobile_no)
        {
            // This request carries no pass field; its result uses the same "true" substring test
            // as contactUS.
            var parms = "SiteID=" + WebUtility.UrlEncode(site_ID) + "&Name=" + WebUtility.UrlEncode(name) + "&Email=" + WebUtility.UrlEncode(mail) + "&CatID=" + WebUtility.UrlEncode(cat_ID) + "&EmpNo=" + WebUtility.UrlEncode(emp_No) + "&Quest=" + WebUtility.UrlEncode(question) + "&MobileNo=" + WebUtility.UrlEncode(mobile_no);
            var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORAddQuestion, parms);
            if (result.Contains("true"))
                return true;
            return false;
        }
        
        private bool CheckUserSession()
        {
            
            return true;
        }
        
        public async Task<Table> SearchMoamlaIn(string uno, string uyear) {

            var parms = "uno=" + WebUtility.UrlEncode(uno) + "&uyear=" + WebUtility.UrlEncode(uyear);
            var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORMoamlaIN, parms);
            result = getJSON(result);
            RootObject json = JsonConvert.DeserializeObject<RootObject>(result);
            Table moamlain = null;
            // A null object, a missing Table or an empty list returns null; otherwise only the
            // first row is kept.
            if (json != null && json.Table != null && json.Table.Count > 0)
            {
                moamlain = json.Table[0];
            }
            else
                return null;
            // Trim guarantees that DEPT_NAME, SECT_NAME and UX_DATE are never null on the returned
            // row.
            moamlain = Trim(moamlain);
            return moamlain;
        }

        /// <summary>
        /// Same flow as SearchMoamlaIn, against a different endpoint.
        /// </summary>
        public async Task<Table> SearchMoamlaOut(string uno, string uyear)
        {
            var parms = "uno=" + WebUtility.UrlEncode(uno) + "&uyear=" + WebUtility.UrlEncode(uyear);
            var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORMoamlaOut, parms);
            result = getJSON(result);
            RootObject json = JsonConvert.DeserializeObject<RootObject>(result);
            Table moamlaout = null;
            if (json != null && json.Table != null && json.Table.Count > 0)
            {
                moamlaout = json.Table[0];
            }
            else
                return null;
            moamlaout = Trim(moamlaout);
            return moamlaout;
        }

        /// <summary>
        /// Same flow as SearchMoamlaIn, against a different endpoint.
        /// </summary>
        public async Task<Table> SearchE7alaIn(string uno, string uyear)
        {
            var parms = "uno=" + WebUtility.UrlEncode(uno) + "&uyear=" + WebUtility.UrlEncode(uyear);
            var result = await NetworkService.sharedService().POST2(ServiceUrls.KAUE7alaIN, parms);
            result = getJSON(result);
            RootObject json = JsonConvert.DeserializeObject<RootObject>(result);
            Table e7alain = null;
            if (json != null && json.Table != null && json.Table.Count > 0)
            {
                e7alain = json.Table[0];
            }
            else
                return null;
            e7alain = Trim(e7alain);
            return e7alain;
        }

        /// <summary>
        /// Same flow as SearchMoamlaIn, against a different endpoint.
        /// </summary>
        public async Task<Table> SearchE7alaOut(string uno, string uyear)
        {
            var parms = "uno=" + WebUtility.UrlEncode(uno) + "&uyear=" + WebUtility.UrlEncode(uyear);
            var result = await NetworkService.sharedService().POST2(ServiceUrls.KAUE7alaOut, parms);
            result = getJSON(result);
            RootObject json = JsonConvert.DeserializeObject<RootObject>(result);
            Table e7alaout = null;
            if (json != null && json.Table != null && json.Table.Count > 0)
            {
                e7alaout = json.Table[0];
            }
            else
                return null;
            e7alaout = Trim(e7alaout);
            return e7alaout;
        }
        
        public async Task<List<Table>> GetResearch(string title, string name, string year, string selectedSiteID, string type)
        {
            // Each search field is URL-encoded, and null values end up as empty fields in the
            // concatenation.
            var parms = "ResTitleTB=" + WebUtility.UrlEncode(title) + "&ResResearcherTB=" + WebUtility.UrlEncode(name) +
            "&ResSiteDDL=" + WebUtility.UrlEncode(selectedSiteID) +
            "&ResTypeCBL=" + WebUtility.UrlEncode(type) +
            "&ResYearTB=" + WebUtility.UrlEncode(year) + "&Pass=" + PASS;
            var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetReseach, parms);
            result = getJSON(result);
            // Deserialized directly, like ViewFAQSite; a reply that getJSON reduces to "No Result"
            // makes Json.NET throw.
            return JsonConvert.DeserializeObject<RootObject>(result).Table;
        }
        
        // Get News Item Details
        public async Task<Table> GetNewsDetails(string site_ID, string Content_ID, string LANG_ID)
		{
			// LANG_ID here is the method parameter, which hides the class constant, so the caller
			// chooses the language.
			var parms = "Content_ID=" + WebUtility.UrlEncode(Content_ID) + "&Site_ID=" + WebUtility.UrlEncode(site_ID) + "&LANG_ID=" + WebUtility.UrlEncode(LANG_ID) + "&pass=" + PASS;
			var data = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORNewsDetails, parms);
			// A null or empty reply returns null before getJSON, which would otherwise fail on
			// null.
			if (data == null || data.Length <= 0) 
			return null;
				var res = getJSON(data);
				res = "{Table:" + res + "}";
				RootObject searchDetailsResult = JsonConvert.DeserializeObject<RootObject>(res);
				// Only the first row is returned; an empty array gives null.
				if (searchDetailsResult.Table.Count > 0)
					return searchDetailsResult.Table[0];
			return null;
		}
        
        /// <summary>
        /// Mutates the given row in place and returns the same instance: non-null values are
        /// trimmed and nulls become "-".
        /// </summary>
        private Table Trim(Table moamla)
        {
            moamla.DEPT_NAME = moamla.DEPT_NAME == null ? "-" : moamla.DEPT_NAME.Trim();
            moamla.SECT_NAME = moamla.SECT_NAME == null ? "-" : moamla.SECT_NAME.Trim();
            moamla.UX_DATE = moamla.UX_DATE == null ? "-" : moamla.UX_DATE.Trim();
            return moamla;
        }
        
        private string getJSON(string response)
        {
            // The reply is an XML string element in the tempuri namespace. Splitting on the end of
            // its opening tag and then on "</string>" leaves the inner payload, so a reply
            // wrapping [1] yields [1].
            var separator = "\"http://tempuri.org/\">";
            // A null response throws here.
            var result = response.Split(new string[] { separator }, StringSplitOptions.None);
            separator = "</string>";
            // Exactly two parts are required: a reply without the marker, or with it more than
            // once, yields "No Result".
            if (result.Length == 2)
                return result[1].Split(new string[] { separator }, StringSplitOptions.None)[0];
            else
                return "No Result";
        }
        
    }
}
