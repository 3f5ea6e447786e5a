/*
 * Backs the research search form. On construction it loads the site list asynchronously and
 * exposes the site names for a picker, whose selected index maps to the same position in the
 * loaded site list. Five checkbox properties add or remove the fixed type codes 0 to 4 in a shared
 * list. search validates the year and the site, joins the sorted codes into a comma-separated
 * string, and sends it to the research service with the title, author, year and site ID. The
 * result list is static, so all instances share it.
 */
using CytaRex.Models.Public;
using CytaRex.Services.Common;
using CytaRex.Services.Public;
using Xamarin.Forms;
using CytaRex.Localization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CytaRex.Localization.Public;
using Microsoft.AppCenter.Analytics;

namespace CytaRex.ViewModels.Public
{
    class ResearchViewModel : BaseViewModel
    {
        /// <summary>
        /// Static, so every instance reads the latest search results, and they outlive any single
        /// instance.
        /// </summary>
        private static List<ResearchModel> _searchResult;
        /// <summary>
        /// Holds the type codes of the checked boxes: article 0, book 1, thesis 2, conference
        /// article 3, supported research 4.
        /// </summary>
        private List<int> checkBoxesList = new List<int>();
        /// <summary>
        /// Kept in the same order as sitesStringsList, so a picker index addresses the matching
        /// SiteMap entry.
        /// </summary>
        private List<Models.Public.SiteMap> siteMap = new List<Models.Public.SiteMap>();
        private bool _resultVisibility;
        private ObservableCollection<string> _sitesStringsList;
        /// <summary>
        /// -1 means no site is chosen, and search refuses to run in that state.
        /// </summary>
        private int _selectedIndex = -1;
        private string _resaerchTitle;
        private string _authorName;
        private string _year;
        private int _article;
        private int _book;
        private int _thesis;
        private int _articleInConference;
        private int _supportedResearch;

        public List<ResearchModel> searchResult
        {
            get
            {
                return _searchResult;
            }
            set
            {
                _searchResult = value;
                OnPropertyChanged("researchResul");
            }
        }
        public bool resultVisibility
        {
            get
            {
                return _resultVisibility;
            }
            set
            {
                _resultVisibility = value;
                OnPropertyChanged("resultVisibility");
            }
        }
        public ObservableCollection<String> sitesStringsList
        {
            get
            {
                return _sitesStringsList;
            }
            set
            {
                _sitesStringsList = value;
                OnPropertyChanged("sitesStringsList");
            }
        }
        public int selectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                _selectedIndex = value;
            }
        }
        public String researchTitle
        {
            get
            {
                return _resaerchTitle;
            }
            set
            {
                _resaerchTitle = value;
            }
        }
        public String authorName
        {
            get
            {
                return _authorName;
            }
            set
            {
                _authorName = value;
            }
        }
        public String year
        {
            get
            {
                return _year;
            }
            set
            {
                _year = value;
            }
        }
        /// <summary>
        /// The setter adds or removes code 0 in checkBoxesList and does not write the backing
        /// field. A value of 1 adds the code, and any other value removes one occurrence. Setting 1
        /// twice adds the code twice, and the search string then repeats it.
        /// </summary>
        public int article
        {
            get
            {
                return _article;
            }
            set
            {
                try
                {
                    if (value == 1)
                    {
                        checkBoxesList.Add(0);
                    }
                    else
                    {
                        checkBoxesList.Remove(0);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);

                }
            }
        }
        /// <summary>
        /// Same pattern as article, using code 1; thesis, articleInConference and supportedResearch
        /// use codes 2, 3 and 4.
        /// </summary>
        public int book
        {
            get
            {
                return _book;
            }
            set
            {
                try
                {
                    if (value == 1)
                    {
                        checkBoxesList.Add(1);
                    }
                    else
                    {
                        checkBoxesList.Remove(1);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);

                }
            }
        }
        public int thesis
        {
            get
            {
                return _thesis;
            }
            set
            {
                try
                {
                    if (value == 1)
                    {
                        checkBoxesList.Add(2);
                    }
                    else
                    {
                        checkBoxesList.Remove(2);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);

                }
            }
        }
        public int articleInConference
        {
            get
            {
                return _articleInConference;
            }
            set
            {
                try
                {
                    if (value == 1)
                    {
                        checkBoxesList.Add(3);
                    }
                    else
                    {
                        checkBoxesList.Remove(3);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);

                }
            }
        }
        public int supportedResearch
        {
            get
            {
                return _supportedResearch;
            }
            set
            {
                try
                {
                    if (value == 1)
                    {
                        checkBoxesList.Add(4);
                    }
                    else
                    {
                        checkBoxesList.Remove(4);
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);

                }
            }
        }

        public ResearchViewModel()
        {
            try
            {
                getSiteMapList();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);

            }
        }
        /// <summary>
        /// Builds an instance without loading the site list; the argument is ignored and
        /// sitesStringsList stays null.
        /// </summary>
        public ResearchViewModel(string eempty)
        {

        }

        /// <summary>
        /// Replaces siteMap with the service result for the arguments true and "-1", then rebuilds
        /// the picker strings from it in the same order. A null result leaves siteMap null and
        /// sitesStringsList unset.
        /// </summary>
        async void getSiteMapList()
        {
            try
            {
                siteMap = await Services.Public.PublicServ.sharedServices().GetSiteMap(true, "-1");
                if (siteMap != null)
                {
                    sitesStringsList = new ObservableCollection<string>();
                    foreach (var site in siteMap)
                    {
                        sitesStringsList.Add(site.Site_Name);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        /// <summary>
        /// Shows an alert and returns null when the year is missing or no site is selected.
        /// Otherwise it returns the service's list, which may be empty or null. resultVisibility is
        /// only ever set to true here and is never reset.
        /// </summary>
        public async Task<List<ResearchModel>> search()
        {
            try
            {
                if (string.IsNullOrEmpty(year))
                {

                    await Application.Current.MainPage.DisplayAlert(Messages.Wrong,
                        LocalResearch.AlertRequiredYear
                        , "ok");
                    return null;
                }

                if (string.IsNullOrEmpty(year) || string.IsNullOrWhiteSpace(year))
                {

                    await Application.Current.MainPage.DisplayAlert(Messages.Wrong,
                        LocalResearch.AlertReviewYear
                        , "ok");
                    return null;
                }

                if (selectedIndex == -1)
                {

                    await Application.Current.MainPage.DisplayAlert(Messages.Wrong,
                        LocalResearch.AlertRequiredSite
                        , "ok");
                    return null;
                }

                // Sorting makes the joined string independent of click order. Checking thesis and
                // then article gives [2, 0], which sorts to [0, 2] and is sent as "0,2"; with no
                // boxes checked, an empty string is sent.
                checkBoxesList.Sort();


                string passResult = "";
                foreach (int item in checkBoxesList)
                {
                    if (passResult.Length == 0)
                    {
                        passResult = item.ToString();
                    }
                    else
                    {
                        passResult = passResult + "," + item.ToString();
                    }
                }

                try
                {
                    Analytics.TrackEvent("Research-Action");

                    // selectedIndex is applied to siteMap directly, so an index outside the loaded
                    // list throws into the catch below, and search returns null.
                    searchResult = await PublicServ.sharedServices().GetResearch(researchTitle, authorName, year, siteMap[selectedIndex].Site_ID, passResult);
                    if (searchResult?.Count > 0)
                    {
                        resultVisibility = true;
                    }
                    return searchResult;
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                    return null;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
    }
}
