/*
 * Backs an FAQ screen with two flows: browsing questions by site and submitting a new question.
 * Construction starts two background loads of site lists, one for browsing and one for the add
 * form, and each builds a parallel list of site names for a picker. Choosing a browse site loads
 * its questions into FAQs and a same-ordered list of shortened display texts. Picking one of those
 * maps back to FAQs by position and fetches its full answer. AddQuestion validates the form,
 * submits it and clears it on success; failures go to App Center and fireAlert.
 */
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using PELDADOR.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using CytaRex.Localization;
using CytaRex.Localization.Public;
using PELDADOR.Helpers;
using System.Net;
using CytaRex.ViewModels;
using System.Threading.Tasks;

namespace CytaRex
{
    /// <summary>
    /// Holds the display text for one FAQ question. Its position in trimmedQuestions matches the
    /// FAQ at the same index in FAQs.
    /// </summary>
    public class TrimmedQuestion
    {
        public string question { get; set; }
    }
    public class InquiresViewModel : BaseViewModel
    {
        #region Bindable Properties
        private List<TrimmedQuestion> _trimmedQuestions;
        public List<TrimmedQuestion> trimmedQuestions
        {
            get { return _trimmedQuestions; }
            set
            {
                SetProperty(ref _trimmedQuestions, value);
            }
        }
        //Add Question Tab
        private string _name;
        public string name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name, value);
            }
        }
        private string _mobileNo;
        public string mobileNo
        {
            get { return _mobileNo; }
            set
            {
                SetProperty(ref _mobileNo, value);
            }
        }
        private string _mail;
        public string mail
        {
            get { return _mail; }
            set
            {
                SetProperty(ref _mail, value);
            }
        }
        private string _question;
        public string question
        {
            get { return _question; }
            set
            {
                SetProperty(ref _question, value);
            }
        }
        /// <summary>
        /// Returns false at the first character outside '0' to '9' and true otherwise, including
        /// for an empty string. AddQuestion rejects empty numbers before calling it.
        /// </summary>
        private bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                { return false; }
            }
            return true;
        }

        /// <summary>
        /// All of site, name, mobile number, email and question must be filled, and the mobile
        /// number must be digits only. Only then is the email pattern checked, and only when both
        /// pass is the question sent. Being async void, it cannot be awaited, so callers learn the
        /// outcome through QuestionAdded and fireAlert.
        /// </summary>
        public async void AddQuestion()
        {
            if (selectedSiteMapForAdd == null ||
                string.IsNullOrEmpty(name) ||
                string.IsNullOrWhiteSpace(name) ||
                string.IsNullOrEmpty(mobileNo) ||
                string.IsNullOrWhiteSpace(mobileNo) ||
                !IsDigitsOnly(mobileNo) ||
                string.IsNullOrEmpty(mail) ||
                string.IsNullOrWhiteSpace(mail) ||
                string.IsNullOrEmpty(question) ||
                string.IsNullOrWhiteSpace(question)
                )
            {
                fireAlert("", LocalInquires.AlertRequiredFields);
            }
            else if (!Regex.Match(mail, @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$").Success)
            {
                fireAlert("", LocalInquires.AlertIncorrectEmail);
                return;

            }

            else
            {
                try
                {
                    Analytics.TrackEvent("FAQs-View-AddQuetsion-Action");

                    // Uses the site chosen in the add picker, which is separate from the site
                    // chosen for browsing.
                    var siteID = selectedSiteMapForAdd.Site_ID;
                    var questionAdded = await PublicServicesHelper.sharedHelper().addQuestion(siteID, name, mail, "", "", question, mobileNo);
                    // On success the fields and site choice are cleared before QuestionAdded
                    // fires, so subscribers already see an empty form.
                    if (questionAdded)
                    {
                        name = "";
                        question = "";
                        mail = "";
                        mobileNo = "";
                        selectedSiteMapForAdd = null;
                        QuestionAdded?.Invoke();
                        fireAlert("", LocalInquires.AlretQestionSent);
                    }
                    else
                    {
                        fireAlert("", LocalInquires.AlertQestionNotSent);
                    }
                }
                catch (Exception e)
                {
                    Crashes.TrackError(e);
                        fireAlert("", Messages.NetworkError);

                }
            }
        }

        /// <summary>
        /// Site records for the browse picker. FAQSiteMapForViewStringsList holds their names in
        /// the same order, so an index picked in one list points to the same site in the other.
        /// </summary>
        public List<Table> FAQSiteMapForViewList {
            get { return _FAQSiteMapForViewList; }
            set
            {
                SetProperty(ref _FAQSiteMapForViewList, value);
            }
        }
        public List<string> FAQSiteMapForViewStringsList {
            get { return _FAQSiteMapForViewStringsList; }
            set
            {
                SetProperty(ref _FAQSiteMapForViewStringsList, value);
            }
        }
        /// <summary>
        /// Site records for the add form, paired by index with the names in
        /// FAQSiteMapForAddStringsList.
        /// </summary>
        public List<Table> FAQSiteMapForAddList {
            get { return _FAQSiteMapForAddList; }
            set
            {
                SetProperty(ref _FAQSiteMapForAddList, value);
            }
        }
        public List<string> FAQSiteMapForAddStringsList {
            get { return _FAQSiteMapForAddStringsList; }
            set
            {
                SetProperty(ref _FAQSiteMapForAddStringsList, value);
            }
        }
        public Table selectedSiteMapForAdd { get { return _selectedSiteMapForAdd; } set {
                SetProperty(ref _selectedSiteMapForAdd, value); } }
        public Table selectedSiteMapForView { get { return _selectedSiteMapForView; }
            set{
                SetProperty(ref _selectedSiteMapForView, value);
            } }
        public List<Table> FAQs { get { return _FAQs; }
            set{
                SetProperty(ref _FAQs, value);
            } }
        public Table selectedQuestion { get { return _selectedQuestion; }
            set{
                SetProperty(ref _selectedQuestion, value);
            } }
        #endregion

        #region non Bindable Properties
        private List<Table> _FAQSiteMapForViewList;
        private List<string> _FAQSiteMapForViewStringsList;
        private List<Table> _FAQSiteMapForAddList;
        private List<string> _FAQSiteMapForAddStringsList;
        public event FireAlert fireAlert;
        public delegate void FireAlert(string title, string alert);
        public event DataChanged DataChangedEvent;
        public delegate void DataChanged();
        public event DataChanged FAQDataChangedEvent;
        public event DataChanged QuestionAdded;
        private Table _selectedSiteMapForAdd;
        private Table _selectedSiteMapForView;
        private List<Table> _FAQs;
        private Table _selectedQuestion;
        #endregion

        /// <summary>
        /// Both loads are async void and are not awaited, so the site lists are still null right
        /// after construction and fill in later. Each load sets the shared IsLoading flag on its
        /// own, so the flag turns false when either one finishes.
        /// </summary>
        public InquiresViewModel()
        {
            getSiteMapForViewList();
            getSiteMapForAddList();
        }
        private async void  getSiteMapForViewList()
        {
            try
            {
                IsLoading = true;

                FAQSiteMapForViewList = await PublicServicesHelper.sharedHelper().ViewFAQSite();
                // The list is rebuilt on every load so that it mirrors FAQSiteMapForViewList index
                // for index.
                FAQSiteMapForViewStringsList = new List<string>();
                foreach (Table table in FAQSiteMapForViewList)
                {
                    FAQSiteMapForViewStringsList.Add(table.Site_name);
                }
                IsLoading = false;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);

                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }
        private async void getSiteMapForAddList()
        {
            try
            {
                IsLoading = true;

                // The add list comes from a different service call than the browse list, so the
                // two pickers can offer different sites.
                FAQSiteMapForAddList = await PublicServicesHelper.sharedHelper().GetSiteMap(false,null);
                FAQSiteMapForAddStringsList = new List<string>();
                foreach (Table table in FAQSiteMapForAddList)
                {
                    FAQSiteMapForAddStringsList.Add(table.Site_Name);
                }
                IsLoading = false;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);

                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }

        /// <summary>
        /// The selection must be stored first, because getFAQForSelectedSite reads the site id from
        /// selectedSiteMapForView.
        /// </summary>
        public void selectSiteMapForView(Table _selectedSiteMap)
        {
            selectedSiteMapForView = _selectedSiteMap;
            
            getFAQForSelectedSite();
        }
        /// <summary>
        /// Only records the choice; AddQuestion reads it when the form is submitted.
        /// </summary>
        public void selectSiteMapForAdd(Table _selectedSiteMap)
        {
            selectedSiteMapForAdd = _selectedSiteMap;
        }
        /// <summary>
        /// Replaces FAQs with the chosen site's questions and rebuilds trimmedQuestions in the same
        /// order. It then raises FAQDataChangedEvent so the view can refresh.
        /// </summary>
        private async void getFAQForSelectedSite()
        {
            try
            {
                IsLoading = true;

                var _trimmedQuestions = new List<TrimmedQuestion>();
                FAQs = await PublicServicesHelper.sharedHelper().ViewSiteQuestions(selectedSiteMapForView.site_id);
                foreach (var item in FAQs)
                {
                    // if question is longer than 180 chars add ...
                    string question;
                    // Only the display copy is shortened: a 200-character question shows as its
                    // first 180 characters plus "...", 183 in all. item.faq_qus keeps the full
                    // text, because Substring returns a new string.
                    if (item.faq_qus.Length > 180)
                    {
                        var tempQuestion = item.faq_qus;
                        question = item.faq_qus.Substring(0, 180) + "...";
                        item.faq_qus = tempQuestion;
                    }
                    else
                    {
                        question = item.faq_qus;
                    }


                    var trimmedQuestion = new TrimmedQuestion();
                    trimmedQuestion.question = question;
                    _trimmedQuestions.Add(trimmedQuestion);
                }
                // The list is assigned only once it is complete, so the view receives one change
                // notification with all entries present.
                trimmedQuestions = _trimmedQuestions;

                FAQDataChangedEvent();
                IsLoading = false;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);

                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }
        /// <summary>
        /// Maps the tapped display entry back to its FAQ by position. IndexOf compares
        /// TrimmedQuestion by reference, because the class does not override Equals. So
        /// trimmedQuest must be an instance taken from the current trimmedQuestions list.
        /// </summary>
        public async Task<string> selectQuestion(TrimmedQuestion trimmedQuest)
        {
            Analytics.TrackEvent("FAQs-View-SelectQuestion-Action");
            selectedQuestion = FAQs[trimmedQuestions.IndexOf(trimmedQuest)];
            return await getSelectedQuestionDetails();
        }
        /// <summary>
        /// Fetches the full question by faq_id and writes its answer onto selectedQuestion, which
        /// is the same object held in FAQs. It always returns an empty string, so callers read the
        /// answer from selectedQuestion.faq_anws rather than from the result.
        /// </summary>
        private async Task<string> getSelectedQuestionDetails()
        {
            try
            {
                IsLoading = true;
                var OQ = await PublicServicesHelper.sharedHelper().ViewQuestion( selectedQuestion.faq_id.ToString());
                // Entities are decoded before tags are stripped, so encoded markup such as
                // "&lt;b&gt;" is also removed. For example, "&lt;p&gt;Yes&lt;/p&gt;" becomes
                // "Yes".
                selectedQuestion.faq_anws = Regex.Replace(WebUtility.HtmlDecode(OQ.faq_anws), "<[^>]*>", string.Empty);
                IsLoading = false;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);

                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
            return "";
        }
    }
}
