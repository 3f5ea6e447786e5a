/*
 * Backs a FAQ screen with two uses: browsing questions per site and submitting a new question to a
 * chosen site. One of the getSiteMap methods fills FAQPicker from PublicServ and copies its site
 * names, in the same order, into FAQPickerStringList, so selectedIndex indexes both lists. Setting
 * selectedIndex while listViewVisibility is true loads that site's questions into listQuestiions;
 * choosing a question reveals the detail view, and getSelectedQuestionDetails swaps in the full
 * record. AddQuestion validates the form fields and the selected site before sending them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization.Public;
using CytaRex.Models.Public;
using CytaRex.Services.Common;
using CytaRex.Services.Public;

using Xamarin.Forms;


namespace CytaRex.ViewModels.Public
{
    internal class FAQViewModel : BaseViewModel
    {
        #region "global Variables"
        private ObservableCollection<string> _FAQPickerStringList;
        private List<FAQModel> _FAQPicker;
        private List<FAQModel> _listQuestiions;
        private string _name;
        private string _question;
        private string _mail;
        private string _mobileNumber;
        private string _siteId;
        #endregion

        #region "Properties"
        public ObservableCollection<string> FAQPickerStringList
        {
            get { return _FAQPickerStringList; }
            set
            {
                _FAQPickerStringList = value;
                OnPropertyChanged("FAQPickerStringList");
            }
        }
        public List<FAQModel> FAQPicker
        {
            get { return _FAQPicker; }
            set
            {
                _FAQPicker = value;
            }
        }
        public List<FAQModel> listQuestiions
        {
            get
            {
                return _listQuestiions;
            }
            set
            {
                _listQuestiions = value;
                OnPropertyChanged("listQuestiions");
            }
        }

        /// <summary>
        /// The form fields name, question, mail, mobileNumber and siteId raise no change
        /// notification, so values set in code, such as the clearing in AddQuestion, are not pushed
        /// to bound views.
        /// </summary>
        public String name
        {
            get { return _name; }
            set { _name = value; }
        }
        public String question
        {
            get { return _question; }
            set { _question = value; }
        }
        public String mail
        {
            get { return _mail; }
            set { _mail = value; }
        }
        public String mobileNumber
        {
            get { return _mobileNumber; }
            set { _mobileNumber = value; }
        }
        public String siteId
        {
            get { return _siteId; }
            set { _siteId = value; }
        }

        /// <summary>
        /// Only ASCII digits pass, an empty string returns true, and a null argument ends in the
        /// catch and returns false; AddQuestion tests for blank input before calling it.
        /// </summary>
        private bool IsDigitsOnly(string str)
        {
            try
            {
                foreach (char c in str)
                {
                    if (c < '0' || c > '9')
                        return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }

        }

        /// <summary>
        /// Starts at -1, meaning no site is chosen, so getFAQForSelectedSite does nothing until the
        /// picker sets a real index.
        /// </summary>
        private int _selectedIndex=-1;
        private bool _scrollViewVisibility = true;
        public int selectedIndex {
            get { return _selectedIndex; }

            // Stores the index without raising a change notification, then reloads questions only
            // in view mode, when listViewVisibility is true; in add mode the index is only read
            // later by AddQuestion.
            set
            {
                _selectedIndex = value;
                try
                {
                    if (listViewVisibility)
                    {
                        getFAQForSelectedSite();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                }
            }
        }

        private FAQModel _selectedQuestion;

        public FAQModel selectedQuestion
        {
            get { return _selectedQuestion; }

            // Assigning a different item reveals the detail panel before notifying, while
            // reassigning the same reference does nothing, so the panel is not re-shown.
            set
            {
                try
                {
                    if (_selectedQuestion != value)
                    {
                        _selectedQuestion = value;
                        scrollViewQuestionDetail = true;
                        OnPropertyChanged("selectedQuestion");
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                }                
            }
        }
        private bool _scrollViewQuestionDetail = false;
        public bool scrollViewQuestionDetail
        {
            get { return _scrollViewQuestionDetail; }
            set
            {
                _scrollViewQuestionDetail = value;
                OnPropertyChanged("scrollViewQuestionDetail");
            }
        }
        public bool scrollViewVisibility
        {
            get { return _scrollViewVisibility; }
            set
            {
                _scrollViewVisibility = value;
                OnPropertyChanged("scrollViewVisibility");
            }
        }
         
        private bool _listViewVisibility = false;
        public bool listViewVisibility
        {
            get { return _listViewVisibility; }
            set
            {
                _listViewVisibility = value;
                OnPropertyChanged("listViewVisibility");
            }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Used for viewing: replaces FAQPickerStringList with a new collection on each successful
        /// call, left empty when the service returns null, so a null result clears the picker.
        /// </summary>
        public async void getSiteMapForViewList() {
            try
            {
                FAQPicker = await PublicServ.sharedServices().ViewFAQSite();
                FAQPickerStringList = new ObservableCollection<string>();
                if (FAQPicker != null)
                {
                    foreach (FAQModel site in FAQPicker)
                    {
                        FAQPickerStringList.Add(site.Site_name);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
            
            
        }
        /// <summary>
        /// Used for adding: loads sites through GetSiteMapFAQ(false, null) and, unlike the view
        /// variant, keeps the previous FAQPickerStringList when the result is null, although
        /// FAQPicker itself becomes null.
        /// </summary>
        public async void getSiteMapForAddList() {
            try
            {
                FAQPicker = await PublicServ.sharedServices().GetSiteMapFAQ(false, null);
                if (FAQPicker != null)
                {
                    FAQPickerStringList = new ObservableCollection<string>();
                    foreach (FAQModel site in FAQPicker)
                    {
                        FAQPickerStringList.Add(site.Site_name);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        public void selectSiteMapForView(string siteId) { 
        
        }
        public void selectSiteMapForAdd(FAQModel _selectedSiteMap) { 
        
        }
        /// <summary>
        /// Fetches questions for the site at selectedIndex, passing its site_id as text, and
        /// shortens any question over 180 characters to its first 180 plus "...", so a
        /// 200-character question becomes 183 characters. The models are edited in place before the
        /// whole list replaces listQuestiions, which notifies the view once.
        /// </summary>
        private async void getFAQForSelectedSite() {
            try
            {
                List<FAQModel> SiteQuestionsList = new List<FAQModel>();
                // -1 means nothing is selected and is skipped.
                if (selectedIndex >= 0)
                {
                    SiteQuestionsList = await PublicServ.sharedServices().ViewSiteQuestions(FAQPicker[selectedIndex].site_id.ToString());
                    foreach (FAQModel site in SiteQuestionsList)
                    {
                        if (site.faq_qus.Length > 180)
                        {
                            string question = site.faq_qus.Substring(0, 180) + "...";
                            site.faq_qus = question;
                        }
                    }
                    listQuestiions = SiteQuestionsList;
                }
            }
            catch(Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                // Also clears the inherited IsLoading flag after logging.
                IsLoading = false;
            }
            
        }
        /// <summary>
        /// Replaces selectedQuestion with the full record fetched by its faq_id, and because the
        /// new object is a different reference, the setter re-shows the detail panel. The returned
        /// string is always empty and carries no result, so callers can only await completion.
        /// </summary>
        public async Task<string> getSelectedQuestionDetails()
        {
            try
            {
                FAQModel _selectedQuestion = await PublicServ.sharedServices().ViewQuestion(selectedQuestion.faq_id.ToString());
                selectedQuestion = _selectedQuestion;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
            
            return "";
        }
        public async void AddQuestion()
        {
            try
            {
                // If FAQPicker is null, the null-conditional yields null and the required-fields
                // alert shows; if selectedIndex is still -1 with a loaded list, the indexer throws
                // and the outer catch logs it instead. Each text field must be non-blank, and
                // mobileNumber must be digits only.
                if (FAQPicker?[selectedIndex].site_id.ToString()  == null || String.IsNullOrEmpty(name)
                    || String.IsNullOrWhiteSpace(name) || String.IsNullOrEmpty(mobileNumber) || String.IsNullOrWhiteSpace(mobileNumber)
                    || !IsDigitsOnly(mobileNumber) || String.IsNullOrEmpty(mail) || String.IsNullOrWhiteSpace(mail)
                    || String.IsNullOrEmpty(question) || String.IsNullOrWhiteSpace(question))
                {
                    await Application.Current.MainPage.DisplayAlert("", LocalInquires.AlertRequiredFields, "ok");
                    return;
                }
                if (!System.Text.RegularExpressions.Regex.Match(mail, @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$").Success)
                {
                    await Application.Current.MainPage.DisplayAlert("", LocalInquires.AlertIncorrectEmail, "ok");
                    return;
                }
                try
                {
                    // siteId is taken from the selected site just before sending and reset to
                    // null, along with the other fields, only after a successful send; on failure
                    // all entries are kept.
                    siteId = FAQPicker[selectedIndex].site_id;
                    if (await PublicServ.sharedServices().addQuestion(siteId, name, mail, "", "", question, mobileNumber))
                    {
                        name = "";
                        question = "";
                        mail = "";
                        mobileNumber = "";
                        siteId = null;
                        await Application.Current.MainPage.DisplayAlert("", LocalInquires.AlretQestionSent, "ok");
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("", LocalInquires.AlertQestionNotSent, "ok");
                        Analytics.TrackEvent("FAQs-View-AddQuetsion-Action");
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);

                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
            
        }
        #endregion

    }
}
