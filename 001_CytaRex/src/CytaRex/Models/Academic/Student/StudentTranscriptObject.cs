/*
 * Groups one term's transcript rows with the term title and a height value for the list that shows
 * them. The three-argument constructor copies the given rows into a new ObservableCollection, so
 * later changes to the source list do not reach it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CytaRex.Models.Academic.Student
{
    class StudentTranscriptObject
    {
        public ObservableCollection<StudentTranscript> StudentTranscript { get; set; }
        public string TermTitleText { get; set; }
        public int TranscriptCollectionHieght { get; set; }
        public List<object> StudentTermInfo { get; set; }
        public StudentTranscriptObject(string TermTitle, List<StudentTranscript> Transcript,int hieght)
        {
            this.TermTitleText = TermTitle;
            this.StudentTranscript = new ObservableCollection<StudentTranscript>(Transcript);
            this.TranscriptCollectionHieght = hieght;
        }
        /// <summary>
        /// Leaves the properties at their defaults: null references and a height of zero.
        /// </summary>
        public StudentTranscriptObject()
        {
        }
    }
}
