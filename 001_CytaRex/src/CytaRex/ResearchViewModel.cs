/*
 * Drives a research search form made of a site picker, a year, title and name fields, and a set of
 * research types toggled by label. The constructor fills the five type labels and starts loading
 * the site map without awaiting it, which fills sites and a parallel list of site names. search
 * checks the year and the site, joins the chosen type indexes into a comma list, and passes
 * everything to the public services helper, storing and returning the result. Validation and
 * network failures are reported through fireAlert and make search return null.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using PELDADOR.Helpers;
using PELDADOR.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using CytaRex.Localization;
using CytaRex.Localization.Public;
using CytaRex.ViewModels;
using Xamarin.Forms;

namespace CytaRex
{
    public class ResearchViewModel : CytaRex.ViewModels.BaseViewModel
    {

        #region Fire-Alert
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;
        #endregion

        #region properties
        private string _researchTitle;
        public string researchTitle
        {
            get
            {
                return _researchTitle;
            }
            set
            {
                SetProperty(ref _researchTitle, value);
            }
        }
        private string _name;
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value, "_name");
            }
        }
        private string _year;
        public string year
        {
            get
            {
                return _year;
            }
            set
            {
                SetProperty(ref _year, value);
            }
        }

        private List<PELDADOR.Models.Table> _sites;
        public List<PELDADOR.Models.Table> sites
        {
            get
            {
                return _sites;
            }
            set
            {
                SetProperty(ref _sites, value);
            }
        }

        /// <summary>
        /// Holds each site's Site_Name in the same order as sites, so a position picked in this
        /// list is the same position in sites.
        /// </summary>
        private List<string> _sitesStringsList;
        public List<string> sitesStringsList
        {
            get
            {
                return _sitesStringsList;
            }
            set
            {
                SetProperty(ref _sitesStringsList, value);
            }
        }

        private PELDADOR.Models.Table _selectedSite;
        public PELDADOR.Models.Table selectedSite
        {
            get
            {
                return _selectedSite;
            }
            set
            {
                SetProperty(ref _selectedSite, value);
            }
        }

        /// <summary>
        /// Labels kept in the order the constructor adds them. A type's position in this list is
        /// the number sent to the service.
        /// </summary>
        public List<string> researchTypesList { get; set; }

        /// <summary>
        /// Indexes into researchTypesList, in the order they were toggled on. No index appears
        /// twice, because selectTypeWithTitle removes an index that is already present.
        /// </summary>
        public List<int> researchTypesSelection { get; set; }
        #endregion

        #region data-change
        public delegate void DataChanged();
        public event DataChanged dataChangedEvent;
        #endregion

        #region search-result-change
        private List<PELDADOR.Models.Table> _searchResult;
        public List<PELDADOR.Models.Table> searchResult
        {
            get
            {
                return _searchResult;
            }
            set
            {
                SetProperty(ref _searchResult, value);
            }
        }

        public event DataChanged searchResultDataChangedEvent;
        #endregion

        public ResearchViewModel()
        {
            
            researchTypesList = new List<string>();
            researchTypesList.Add(LocalResearch.PIKItemBook);
            researchTypesList.Add(LocalResearch.PIKItemJurnal);
            researchTypesList.Add(LocalResearch.PIKItemThesis);
            researchTypesList.Add(LocalResearch.PIKItemArticle);
            researchTypesList.Add(LocalResearch.PIKItemResearch);
            researchTypesSelection = new List<int>();

            getSiteMapList();
        }

        /// <summary>
        /// Toggles a type by its label and returns whether it is now selected. For example, calling
        /// it twice with the thesis label first adds index 2, then removes it and returns false.
        /// </summary>
        public Boolean selectTypeWithTitle(string title)
        {
            var index = researchTypesList.IndexOf(title);
            var selected = false;
            if (researchTypesSelection.Contains(index))
            {
                researchTypesSelection.Remove(index);
                selected = false;
            }
            else
            {
                researchTypesSelection.Add(index);
                selected = true;
            }

            return selected;
        }

        private async void getSiteMapList()
        {
            try
            {
                IsLoading = true;

                // Replaces sites, then rebuilds the name list from it, so the two lists keep the
                // same length and order.
                sites = await PublicServicesHelper.sharedHelper().GetSiteMap(true, "-1");
                sitesStringsList = new List<string>();

                foreach (var _site in sites)
                {
                    sitesStringsList.Add(_site.Site_Name);
                }

                IsLoading = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }

        /// <summary>
        /// Accepts only ASCII 0 to 9, so other Unicode digits fail, unlike char.IsDigit. An empty
        /// string returns true, which is why search checks for empty first.
        /// </summary>
        bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }
        public async Task<List<PELDADOR.Models.Table>> search()
        {
            // The year is checked before the site. The first failing check raises its alert and
            // returns null without touching IsLoading or searchResult.
            if (string.IsNullOrEmpty(year))
            {
                fireAlert(Messages1.Wrong, LocalResearch.AlertRequiredYear);
                return null;
            }
            else if (!IsDigitsOnly(year) || string.IsNullOrWhiteSpace(year))
            {
                fireAlert(Messages1.Wrong, LocalResearch.AlertReviewYear);
                return null;
            }

            if (selectedSite == null)
            {
                fireAlert(Messages1.Wrong, LocalResearch.AlertRequiredSite);
                return null;
            }

            // Builds the type list in toggle order. For example, selecting Article (3) and then
            // Book (0) gives "3,0". With no types selected, an empty string is sent.
            string types = "";
            foreach(var key in researchTypesSelection)
            {
                if (types.Length == 0)
                {
                    types = key.ToString();
                }
                else
                {
                    types = types + "," + key.ToString();
                }
            }

            try
            {
                IsLoading = true;
                // Recorded before the request, so it counts every attempt, including ones that
                // fail.
                Analytics.TrackEvent("Research-Action");

                // Title and name are passed unchecked, so they may be null or empty. The site is
                // sent by its Site_ID.
                searchResult = await PublicServicesHelper.sharedHelper().GetResearch(researchTitle, name, year, selectedSite.Site_ID, types);
                IsLoading = false;

                return searchResult;
            }
            catch (Exception ex)
            {

                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
                // Callers get null both for invalid input and for a failed request. Only the alert
                // text tells the two apart.
                return null;
            }
        }
    }
}
