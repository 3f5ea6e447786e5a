/*
 * Loads the student's term list for a picker and fetches transcripts for a chosen entry. The
 * constructor fills studentTransTerms_Text from the terms cached on the student-services helper,
 * so picker indices line up with StudentTransTerms. getTranscriptForTermAtIndex either stores the
 * full transcript in studentTranscriptDictionary and raises loadDataDictionary, or stores one
 * term's transcript in studentTranscript and raises loadData. Subscribers should read the property
 * that matches the event.
 */
using CytaRex.ViewModels;
using PELDADOR.Helpers;
using PELDADOR.Models;
using Microsoft.AppCenter.Crashes;
using CytaRex.Localization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CytaRex
{
    public class TranscriptViewModel : BaseViewModel
    {
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;

        public Dictionary<string, List<StudentTranscript>> studentTranscriptDictionary { get; set; }
        public List<StudentTranscript> studentTranscript { get; set; }



        public List<StudentTransTerm> StudentTransTerms { get; set; }
        public List<string> studentTransTerms_Text { get; set; }

        
        public delegate void loadDataDelegate();
        public event loadDataDelegate loadData;

        public event loadDataDelegate loadDataDictionary;



        /// <summary>
        /// configureTransTerms is not awaited, but its body has no await, so it runs synchronously
        /// and the text list is filled when the constructor returns.
        /// </summary>
        public TranscriptViewModel() {

            studentTransTerms_Text = new List<string>();
            //get terms
            configureTransTerms();

        }





        public async Task<List<StudentTransTerm>> configureTransTerms()
        {
            try
            {
                StudentTransTerms = StudentServicesHelper.sharedHelper().studentTerms;


                // A fixed placeholder entry is added when there are no terms or the second term
                // carries a message. With fewer than two terms, the index throws and the catch
                // raises the network-error alert.
                if ((StudentTransTerms == null) || (StudentTransTerms[1].MSG != null))
                {
                    studentTransTerms_Text.Add("لايوجد فصل دراسي متاح ");
                }
                else
                {
                    foreach (var term in StudentTransTerms)
                    {
                        studentTransTerms_Text.Add(term.TERM_TEXT);
                    }
                }

                return StudentTransTerms;
            }
            catch (Exception e) {
                Crashes.TrackError(e);
                IsLoading = false;
                fireAlert("",Messages.NetworkError);
            }
            // Reached only after a caught exception.
            return null;
        }

        public async void getTranscriptForTermAtIndex(int index)
        {
            try
            {
                // Both the loading overlay and IsLoading are set here, and both are cleared on
                // success and in the handler.
                showLoading(Messages1.LoadingMessage);
                IsLoading = true;

                // Index 0 fetches the full transcript rather than reading StudentTransTerms[0].
                // Any other index reads that entry, so index 2 requests the transcript for the
                // term code at StudentTransTerms[2].
                if (index == 0)
                {
                    studentTranscriptDictionary = await StudentServicesHelper.sharedHelper().GetFullTranscript();
                    loadDataDictionary();
                }
                else
                {

                    var term = StudentTransTerms[index];


                    studentTranscript = await StudentServicesHelper.sharedHelper().GetTranscritp(term.TERM_CODE);
                    loadData();
                }
                IsLoading = false;
                dismissLoading();
            }
            catch (Exception e) {
                // On failure the loading indicator shown above is dismissed before the alert.
                Crashes.TrackError(e);
                IsLoading = false;
                dismissLoading();
                fireAlert("", Messages.NetworkError);
            }
        }
    }
}
