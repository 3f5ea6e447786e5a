/*
 * Exposes the signed-in student's profile as bindable string properties, filled once in the
 * constructor from the student record cached on the shared student-services helper. When that
 * record exists, toViewModel copies its fields into properties whose setters go through
 * SetProperty, so bound views are notified. When the record is null, every property stays null. A
 * PPException raised while reading is reported to App Center Crashes and clears IsLoading.
 */
using CytaRex.ViewModels;
using PELDADOR.Exceptions;
using PELDADOR.Helpers;
using PELDADOR.Models;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace CytaRex
{
    public class StudentInfoViewModel : BaseViewModel
    {
		string _studentIdentity;
		string _imageStr;
		string _universityNo;
        string _name;
        string _university;
        string _branch;
        string _specialization;
        string _section;
        string _type;
        string _phase;
        string _gender;
        string _gpa;

        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;

		/// <summary>
		/// Holds the cached record for mapping. It is assigned just before toViewModel, which reads
		/// every field from it and so needs it non-null.
		/// </summary>
		Table info { get; set; }
		public string studentIdentity { get{ return _studentIdentity; } set{ SetProperty(ref _studentIdentity, value); }}

        public string imageStr { get{ return _imageStr; } set{ SetProperty(ref _imageStr, value); }}

        public string universityNo { get { return _universityNo; } set { SetProperty(ref _universityNo, value); } }

        public string name { get { return _name; } set { SetProperty(ref _name, value); } }

        public string university { get { return _university; } set { SetProperty(ref _university, value); } }

        public string branch { get { return _branch; } set { SetProperty(ref _branch, value); } }

        public string specialization { get { return _specialization; } set { SetProperty(ref _specialization, value); } }

        public string section { get { return _section; } set { SetProperty(ref _section, value); } }

        public string type { get { return _type; } set { SetProperty(ref _type, value); } }

        public string phase { get { return _phase; } set { SetProperty(ref _phase, value); } }

        public string gender { get { return _gender; } set { SetProperty(ref _gender, value); } }

        public string gpa { get { return _gpa; } set { SetProperty(ref _gpa, value); } }

		/// <summary>
		/// Has a private auto-setter instead of SetProperty, so unlike the other fields it raises
		/// no change notification and is set only during construction.
		/// </summary>
		public string studentStatus { get; private set; }


		public StudentInfoViewModel()
        {
            try { 
                var student = StudentServicesHelper.sharedHelper().studentInfo;
                if (student != null)
                {
                    info = student;

                    toViewModel();
                }
            }
            catch (PPException e)
            {
                Crashes.TrackError(e);
                IsLoading = false;
            }





        }

		private void toViewModel()
        {
			universityNo = info.id;
			name = info.name;
			university = info.collageName;
			branch = info.campusName;
			specialization = info.majorName;
			section = info.departmentName;
			// A null study type falls back to a fixed default text, whereas every other null field
			// is copied through as null.
			type = info.studyType!= null ? info.studyType : "إنتظام";
			phase = info.studyLevel;
			gender = info.gender;
			gpa = info.GPA;
			studentIdentity = info.studentIdentity;
			// The image field is cast to string, so the record must hold a string or null there.
			// Any other type throws InvalidCastException, which is not a PPException and so
			// escapes the constructor's handler.
			imageStr = (string)info.STDImage;
			studentStatus = info.studentStatus;
        }
    }
}
