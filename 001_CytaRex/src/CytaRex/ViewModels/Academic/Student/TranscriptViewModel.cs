/*
 * Loads a student's transcript either for one chosen term or for all terms at once. It presents
 * the result as a collection of per-term groups, each holding its course rows, the term title and
 * a display height. getTermsAsync fills the term list, which GetTranscript needs for any index
 * above zero; index zero requests the full transcript instead. ConfigureFullTranscriptResponse
 * turns that raw key-to-rows dictionary into the same group shape. On success, both paths clear
 * studentTranscriptCollection and refill it.
 */
using CytaRex.Models.Academic.Student;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace CytaRex.ViewModels.Academic.Student
{
    class TranscriptViewModel : BaseViewModel
    {
        private ObservableCollection<StudentTransTerm> _studentTermsTranscript;
        private ObservableCollection<StudentTranscript> _studentTranscript;
        private ObservableCollection<StudentTranscriptObject> _studentTranscriptObject;
        public ObservableCollection<StudentTransTerm> studentTermsTranscript { get { return _studentTermsTranscript; } set { _studentTermsTranscript = value; OnPropertyChanged(nameof(studentTermsTranscript)); } }
        public ObservableCollection<StudentTranscript> studentTranscript {  get { return _studentTranscript; } set { _studentTranscript = value;OnPropertyChanged(nameof(studentTranscript)); } }
        public ObservableCollection<StudentTranscriptObject> studentTranscriptCollection {  get { return _studentTranscriptObject; } set { _studentTranscriptObject = value;OnPropertyChanged(nameof(studentTranscriptCollection)); } }

        /// <summary>
        /// Raw full-transcript response; ConfigureFullTranscriptResponse removes its
        /// StudentTransTerms entry, so after a full load this field no longer holds the term list.
        /// </summary>
        Dictionary<string, List<Dictionary<string, string>>> fullTranscriptResponse;
        public TranscriptViewModel()
        {
            // Created once so the bound collection instance stays the same; later loads clear and
            // refill it rather than replacing it.
            studentTranscriptCollection = new ObservableCollection<StudentTranscriptObject>();
        }
        public async Task getTermsAsync()
        {
            try
            {
                studentTermsTranscript = await StudentServ.sharedHelper().GetTranscriptTerms();
            }catch(Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        public async Task GetTranscript(int index)
        {
            try
            {
                // Index 0 selects the full transcript, so the term at position 0 of
                // studentTermsTranscript is never fetched on its own.
                if(index == 0)
                {
                    fullTranscriptResponse = await StudentServ.sharedHelper().GetFullTranscript();
                    ConfigureFullTranscriptResponse(fullTranscriptResponse);
                    return;
                }
#pragma warning disable 8602 // Dereference of a possibly null reference.
                // Needs getTermsAsync to have run first; an index past the end of the list throws,
                // and the catch block reports it without changing the collection.
                StudentTransTerm selectedTerm = studentTermsTranscript[index];
                studentTranscript = await StudentServ.sharedHelper().GetTranscritp(selectedTerm.TERM_CODE);
                StudentTranscriptObject StudentTranscriptObj = new StudentTranscriptObject();
                StudentTranscriptObj.StudentTranscript = studentTranscript;
                StudentTranscriptObj.TermTitleText = selectedTerm.TERM_TEXT;
#pragma warning restore 8602 // Dereference of a possibly null reference.
                // Allows 150 units of height per course row; for example, 4 courses give 600.
                StudentTranscriptObj.TranscriptCollectionHieght = studentTranscript.Count * 150;
                studentTranscriptCollection.Clear();
                studentTranscriptCollection.Add(StudentTranscriptObj);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        public void ConfigureFullTranscriptResponse(Dictionary<string, List<Dictionary<string, string>>> values)
        {
            try
            {
                // Maps "TermTrans_" plus each term code to that term's title, so the row-list keys
                // in the response can be matched to titles.
                Dictionary<string, string> termDictionary = new Dictionary<string, string>();
                Dictionary<string,List<StudentTranscript>> transcriptObjectDictionary = new Dictionary<string, List<StudentTranscript>>();
                // Without a StudentTransTerms entry nothing is grouped, and the collection ends up
                // empty.
                if(values.TryGetValue("StudentTransTerms" ,out List<Dictionary<string,string>> termsResponse))
                {
                    foreach(var term in termsResponse)
                    {
                        // Terms missing either the code or the text are skipped, and their course
                        // rows later find no title and are dropped. A repeated term code makes Add
                        // throw, which reaches the catch block before the collection is cleared,
                        // so the old groups stay.
                        if(term.TryGetValue("TERM_CODE" , out String values1) && term.TryGetValue("TERM_TEXT" , out String values2))
                        {
                            string key = "TermTrans_" + values1;
                            string calue = values2;
                            termDictionary.Add(key, calue);
                        }
                    }
                    // Taking out the term list lets the loop below walk the remaining keys without
                    // it; this changes the dictionary passed in.
                    if(values.Remove("StudentTransTerms"))
                    {
                        foreach(string key in values.Keys.ToList())
                        {
                            // Keys containing "TermInfo" are skipped; every other key is read as a
                            // list of course rows.
                            if (!key.Contains("TermInfo") && values.TryGetValue(key, out List<Dictionary<string,string>> values3))
                            {
                                List<StudentTranscript> studentTranscriptResponseValues = new List<StudentTranscript>();
                                foreach (var Term in values3)
                                {
#pragma warning disable 8600 // Dereference of a possibly null reference.
#pragma warning disable 8602 // Dereference of a possibly null reference.

                                    // MSG is set to the fixed "No Message" text for
                                    // full-transcript rows. Any field missing below comes back
                                    // null from TryGetValue, including COURSE_TITLE despite its
                                    // empty starting value.
                                    string ttMSG = "No Message";
                                    string ttCOURSE;
                                    string ttGRDE_CODE;
                                    string ttTOTAL_CREDIT_HOURS;
                                    string ttCOURSE_TITLE = "";
                                    Term.TryGetValue("COURSE" , out ttCOURSE);
                                    Term.TryGetValue("GRDE_CODE" , out ttGRDE_CODE);
                                    Term.TryGetValue("TOTAL_CREDIT_HOURS" , out ttTOTAL_CREDIT_HOURS);
                                    Term.TryGetValue("COURSE_TITLE", out ttCOURSE_TITLE);
#pragma warning restore 8600 // Dereference of a possibly null reference.
                                    StudentTranscript studentTranscript = new StudentTranscript();
                                    studentTranscript.MSG                   = ttMSG;
                                    studentTranscript.COURSE                = ttCOURSE;
                                    studentTranscript.COURSE_TITLE          = ttCOURSE_TITLE;
                                    studentTranscript.TOTAL_CREDIT_HOURS    = ttTOTAL_CREDIT_HOURS;
                                    studentTranscript.GRDE_CODE             = ttGRDE_CODE;
#pragma warning restore 8602 // Dereference of a possibly null reference.
                                    studentTranscriptResponseValues.Add(studentTranscript);
                                }
#pragma warning disable 8602 // Dereference of a possibly null reference.
                                // Rows whose key has no matching term title are dropped. Titles
                                // become the group keys, so two terms with the same title make Add
                                // throw and stop the rebuild before the old collection is cleared.
                                if(termDictionary.TryGetValue(key, out string termTitle))
                                {
                                    transcriptObjectDictionary.Add(termTitle, studentTranscriptResponseValues);
                                }
#pragma warning restore 8602 // Dereference of a possibly null reference.
                            }
                        }
                    }
                }
                studentTranscriptCollection.Clear(); // purpose is to clear the old
                // purpose is to loop through the values and get the corresponding heights
                foreach (var keyValuePair in transcriptObjectDictionary)
                {
                    // Uses the same 150-per-row sizing as the single-term path; for example, 3
                    // courses give 450. Groups are added in the dictionary's enumeration order.
                    int Height = keyValuePair.Value.Count * 150;
                    studentTranscriptCollection.Add(new StudentTranscriptObject(keyValuePair.Key , keyValuePair.Value , Height));
                }
            }
            catch(Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
