/*
 * Public lookups built on two private readers. GetList deserializes the unwrapped reply as a bare
 * JSON array; GetTable parses it as an object and takes its "Table" array. Both report any
 * exception and return null, so every method here can yield null, and the single-item lookups then
 * take the first row or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using CytaRex.Helpers;
using CytaRex.Models.Public;
using CytaRex.Services.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PELDADOR.Helpers;

namespace CytaRex.Services.Public
{
    class PublicServ : PublicServicesHelper
    {
        /// <summary>
        /// Casts the base singleton; it throws unless the shared object is a PublicServ.
        /// </summary>
        public static PublicServ sharedServices()
        {
            return (PublicServ)sharedHelper();
        }

        public new Task<List<FAQModel>> ViewFAQSite()
        {
            return GetTable<FAQModel>(ServiceUrls.PELDADORViewFAQSite, "LangID=" + LANG_ID);
        }

        public async Task<List<FAQModel>> GetSiteMapFAQ(bool allSites, string allSitesValue)
        {
            // The language and an empty parent_id are fixed here; only PASS varies.
            var siteMap = await GetList<FAQModel>(ServiceUrls.PELDADORGetSiteMap, "lang=AR&parent_id=&pass=" + PASS);
            // The fixed Arabic catch-all row goes at index 0 carrying the caller's allSitesValue;
            // a failed fetch stays null and gets no row.
            if (allSites && siteMap != null)
                siteMap.Insert(0, new FAQModel { Site_name = "جميع الجهات", site_id = allSitesValue });
            return siteMap;
        }

        public new async Task<List<SiteMap>> GetSiteMap(bool allSites, string allSitesValue)
        {
            // Same request as GetSiteMapFAQ, mapped to SiteMap rows instead.
            var siteMap = await GetList<SiteMap>(ServiceUrls.PELDADORGetSiteMap, "lang=AR&parent_id=&pass=" + PASS);
            if (allSites && siteMap != null)
                siteMap.Insert(0, new SiteMap { Site_Name = "جميع الجهات", Site_ID = allSitesValue });
            return siteMap;
        }

        public new Task<List<FAQModel>> ViewSiteQuestions(string siteID)
        {
            return GetTable<FAQModel>(ServiceUrls.PELDADORViewSiteQuest, "SiteID=" + WebUtility.UrlEncode(siteID));
        }

        public new async Task<FAQModel> ViewQuestion(string questionID)
        {
            // A failed request gives null through the null-conditional, and an empty Table gives
            // null through FirstOrDefault.
            return (await GetTable<FAQModel>(ServiceUrls.PELDADORViewQuestion, "QuestID=" + WebUtility.UrlEncode(questionID)))?.FirstOrDefault();
        }

        public new async Task<List<ResearchModel>> GetResearch(string title, string name, string year, string selectedSiteID, string type)
        {
            var parms = "ResTitleTB=" + WebUtility.UrlEncode(title) + "&ResResearcherTB=" + WebUtility.UrlEncode(name) +
            "&ResSiteDDL=" + WebUtility.UrlEncode(selectedSiteID) +
            "&ResTypeCBL=" + WebUtility.UrlEncode(type) +
            "&ResYearTB=" + WebUtility.UrlEncode(year) + "&Pass=" + PASS;
            // Every search field is URL-encoded, so an empty field is sent as an empty value.
            return await GetTable<ResearchModel>(ServiceUrls.PELDADORGetReseach, parms);
        }

        public new Task<EnquiryTransaction> SearchMoamlaIn(string uno, string uyear)
        {
            return SearchTransaction(ServiceUrls.PELDADORMoamlaIN, uno, uyear);
        }

        public new Task<EnquiryTransaction> SearchMoamlaOut(string uno, string uyear)
        {
            return SearchTransaction(ServiceUrls.PELDADORMoamlaOut, uno, uyear);
        }

        public new Task<EnquiryTransaction> SearchE7alaIn(string uno, string uyear)
        {
            return SearchTransaction(ServiceUrls.KAUE7alaIN, uno, uyear);
        }

        public new Task<EnquiryTransaction> SearchE7alaOut(string uno, string uyear)
        {
            return SearchTransaction(ServiceUrls.KAUE7alaOut, uno, uyear);
        }

        public new async Task<NewsDetail> GetNewsDetails(string site_ID, string Content_ID, string LANG_ID)
        {
            var parms = "Content_ID=" + WebUtility.UrlEncode(Content_ID) + "&Site_ID=" + WebUtility.UrlEncode(site_ID) + "&LANG_ID=" + WebUtility.UrlEncode(LANG_ID) + "&pass=" + PASS;
            return (await GetList<NewsDetail>(ServiceUrls.PELDADORNewsDetails, parms))?.FirstOrDefault();
        }

        public Task<List<CytaRex_Version>> CytaRex_Version()
        {
            return GetList<CytaRex_Version>(ServiceUrls.PELDADORCytarexVersion, "pass=" + PASS);
        }

        private async Task<EnquiryTransaction> SearchTransaction(string url, string uno, string uyear)
        {
            var parms = "uno=" + WebUtility.UrlEncode(uno) + "&uyear=" + WebUtility.UrlEncode(uyear);
            return (await GetTable<EnquiryTransaction>(url, parms))?.FirstOrDefault();
        }

        private async Task<List<T>> GetList<T>(string url, string parms)
        {
            try
            {
                var data = getJSON(await NetworkService.sharedService().POST2(url, parms));
                // Suits endpoints that return a bare array; "No Result" or an object reply throws
                // in the deserializer and ends as null.
                return JsonConvert.DeserializeObject<List<T>>(data);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }

        private async Task<List<T>> GetTable<T>(string url, string parms)
        {
            try
            {
                var data = getJSON(await NetworkService.sharedService().POST2(url, parms));
                // For replies shaped {"Table":[...]}; a missing Table key gives null without an
                // exception, while non-JSON text such as "No Result" throws in Parse and is
                // caught.
                return JObject.Parse(data)["Table"]?.ToObject<List<T>>();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
    }
}
