/*
 * Exposes one student's profile as bindable text properties, copied from the student record
 * already held by StudentServ's shared helper. The constructor reads that cached record
 * synchronously. When the record is present, toViewModel copies each field into a property whose
 * setter raises change notification through SetProperty. No fetch happens here, so the record must
 * be loaded before this view model is created; otherwise the properties stay null. The profile
 * image is not copied but read from the application resources on demand.
 */
using CytaRex.Models.Academic.Student;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using System;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Academic.Student
{
    public class StudentInfoViewModel : BaseViewModel
    {

        private string _attemptedHours;
        private string _earnedHours;
        private string _studentIdentity;
        private string _StudentEmail;
        private string _imageStr;
        private string _universityNo;
        private string _name;

        private string _university;
        private string _branch;
        private string _specialization;
        private string _section;
        private string _type;
        private string _phase;
        private string _gender;
        private string _studentStatus;
        private string _gpa;

        /// <summary>
        /// Set only when the cached record was non-null; toViewModel reads every value from it.
        /// </summary>
        private StudentInfoModel info { get; set; }
        /// <summary>
        /// Subscribers receive a title and a message text through the FireAlert signature.
        /// </summary>
        public event FireAlert fireAlert;

        public string AttemptedHours { get { return _attemptedHours;  }
            set { SetProperty(ref _attemptedHours , value); }
        }
        public string EarnedHours
        { get { return _earnedHours;  }
            set { SetProperty(ref _earnedHours , value); }
        }
        public string studentIdentity
        {
            get { return _studentIdentity; }
            set { SetProperty(ref _studentIdentity, value); }
        }
        public string StudentEmail
        {
            get { return _StudentEmail; }
            set { SetProperty(ref _StudentEmail, value); }
        }

        public string imageStr
        {
            get { return _imageStr; }
            set { SetProperty(ref _imageStr, value); }
        }
        public ImageSource userImage
        {
            // Reads the image stored under "UserImage" in the application resources and casts it.
            // The setter ignores the value and only raises a change notification, so assigning
            // null makes the view read the image again.
            get { return (ImageSource)Application.Current.Resources["UserImage"]; }
            set { OnPropertyChanged(nameof(userImage)); }
        }

        public string universityNo
        {
            get { return _universityNo; }
            set { SetProperty(ref _universityNo, value); }
        }
        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
        public string university
        {
            get { return _university; }
            set { SetProperty(ref _university, value); }
        }
        public string branch
        {
            get { return _branch; }
            set { SetProperty(ref _branch, value); }
        }
        public string specialization
        {
            get { return _specialization; }
            set { SetProperty(ref _specialization, value); }
        }
        public string section
        {
            get { return _section; }
            set { SetProperty(ref _section, value); }
        }
        public string type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }
        public string phase
        {
            get { return _phase; }
            set { SetProperty(ref _phase, value); }
        }
        public string gender
        {
            get { return _gender; }
            set { SetProperty(ref _gender, value); }
        }
        public string StudentStatus
        {
            get { return _studentStatus; }
            set { SetProperty(ref _studentStatus, value); }
        }
        public string gpa
        {
            get { return _gpa; }
            set { SetProperty(ref _gpa, value, "_gpa"); }
        }
        /// <summary>
        /// A second copy of the status, with a private setter and no change notification;
        /// toViewModel sets it next to StudentStatus.
        /// </summary>
        public string studentStatus { get; private set; }

        public StudentInfoViewModel()
        {
            try
            {
                // This local hides the info property; it is copied into the property only when it
                // is not null.
                var info = StudentServ.sharedHelper().studentInfo;
                if (info != null)
                {
                    this.info = info;
                    toViewModel();
                }
            }
            catch (Exception ex)
            {
                IsLoading = false;
                ExceptionHandler.ExcCatch(ex);
            }
        }
        private void toViewModel()
        {
            try
            {
                // The assignments run in order inside one try, so an exception partway through,
                // such as a failed string cast of STDImage, leaves the earlier properties filled
                // and the later ones null.
                EarnedHours         = info.earnedHours;
                AttemptedHours      = info.attemptedHours;
                universityNo        = info.studentId;
                StudentEmail        = info.studentEmail;
                StudentStatus       = info.studentStatus;
                name                = info.studentName;
                university          = info.collageName;
                branch              = info.campusName;
                specialization      = info.majorName;
                section             = info.departmentName;
                // A null study type falls back to a fixed default text; an empty string is kept as
                // it is.
                type                = info.studyType == null ? "إنتظام" : info.studyType;
                phase               = info.studyLevel;
                gender              = info.gender;
                gpa                 = info.GPA;
                studentIdentity     = info.studentIdentity;
                imageStr            = (string)info.STDImage;
                studentStatus = info.studentStatus;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Signature of the fireAlert event: an alert title followed by its message.
        /// </summary>
        public delegate void FireAlert(string title, string alert);
    }
}
