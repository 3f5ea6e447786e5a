/*
 * Loads the students of one class session for a doctor and submits one attendance status in bulk,
 * either for the students the user selected or for every student. The term, item and
 * session-sequence values given to the constructor are used both to fetch the students and to
 * submit attendance. Each send rebuilds studentAttendance from the chosen students, serializes it
 * to JSON and posts it through BulkAttend. On a "true" reply it reloads the list through GetData,
 * so the view shows the stored state. The view must fill selectedStudentList before
 * sendStudentStatus runs.
 */
using CytaRex.Localization;
using CytaRex.Models.Academic.Student;
using CytaRex.Models.Academic.Doctor;
using CytaRex.Services.Academic.Doctor;
using CytaRex.Services.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Academic.Doctor
{
    class DoctorAttendanceStudentViewModel : BaseViewModel
    {
        /// <summary>
        /// Working list of records, rebuilt on each send; its property raises no change
        /// notification.
        /// </summary>
        private List<StudentAttend> _studentAttendance;
        private List<AttendanceSectionStudents> _studentList;

        public ICommand refreshCommand { get; }
        public String TCODE, ICODE;
        public float SSEQUENCE;
        public List<StudentAttend> studentAttendance { get { return _studentAttendance; } set { _studentAttendance = value; } }
        public List<AttendanceSectionStudents> studentList { get { return _studentList; } set { _studentList = value; OnPropertyChanged(nameof(studentList)); } }

        /// <summary>
        /// Filled by the view with the rows the user selected; every entry must be an
        /// AttendanceSectionStudents, because sendStudentStatus casts each one to that type.
        /// </summary>
        public List<object> selectedStudentList;

        private bool _isRefreshing;
        public bool isRefreshing { get { return _isRefreshing; } set { _isRefreshing = value; OnPropertyChanged(nameof(isRefreshing)); } }


        public DoctorAttendanceStudentViewModel(String TCode, String ICode, float SSequence)
        {
            try
            {
                this.studentAttendance = new List<StudentAttend>();
                this.selectedStudentList = new List<object>();
                // Pull-to-refresh runs the same GetData load that the constructor starts.
                this.refreshCommand = new Command(GetData);
                this.TCODE = TCode;
                this.ICODE = ICode;
                this.SSEQUENCE = SSequence;
                // GetData is async void, so the constructor returns before studentList is filled;
                // the list arrives later through its change notification.
                GetData();
            }
            catch(Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }


        public async void GetData()
        {
            try
            {
               studentList = await DoctorServ.sharedHelper().GetDoctorAttendanceSectionStudents(TCODE,ICODE,SSEQUENCE);
 
                // The refresh indicator is reset only after the new list is assigned, so the
                // spinner stops once the data is in place.
                if (isRefreshing == true)
                {
                    isRefreshing = false;
                }
            }
            catch (Exception ex)
            {
                // Also cleared on failure, so a failed refresh does not leave the indicator
                // spinning.
                isRefreshing = false;
                ExceptionHandler.ExcCatch(ex);
            }
        }
        public async Task sendStudentStatus(string studentStatus)
        {
            try
            {
                StudentAttend S;
                studentAttendance.Clear();
                foreach (var singleStudent in selectedStudentList)
                {
                    S = new StudentAttend();
                    // An entry of another type throws InvalidCastException here; the catch block
                    // passes it to ExcCatch and nothing is sent.
                    S.STUDENT_PIDM              = ((AttendanceSectionStudents)singleStudent).STUDENT_PIDM.ToString();
                    S.ATTEND_STATUS_CODE        = studentStatus;
                    // Time and note are sent empty; only the status code changes from call to
                    // call.
                    S.ACTUAL_ATTEND_TIME        = "";
                    S.ATTEND_NOTE               = "";
                    // studentAttendance is cleared before each send, so only the current records
                    // are sent.
                    studentAttendance.Add(S);
                }
                string BulkData     = JsonConvert.SerializeObject(studentAttendance);
                var BulkAttendApi   = await BulkAttend(TCODE,ICODE,SSEQUENCE.ToString(),BulkData);
                // Only the exact, case-sensitive string "true" counts as success; any other reply
                // shows the general error alert and leaves the list unchanged.
                if(BulkAttendApi.Equals("true"))
                {
                    studentAttendance.Clear();
                    GetData();
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error" , ErrorMessages.GeneralError, "Ok");
                }
            }
            catch(Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        public async Task sendAllStudentStatus(string studentStatus)
        {
            try
            {
                StudentAttend S;
                studentAttendance.Clear();
                // Uses the whole loaded list rather than the selection, so every student gets the
                // same status.
                foreach (var singleStudent in studentList)
                {
                    S = new StudentAttend();
                    S.STUDENT_PIDM              = singleStudent.STUDENT_PIDM.ToString();
                    S.ATTEND_STATUS_CODE        = studentStatus;
                    S.ACTUAL_ATTEND_TIME        = "";
                    S.ATTEND_NOTE               = "";
                    studentAttendance.Add(S);
                }
                string BulkData = JsonConvert.SerializeObject(studentAttendance);
                var BulkAttendApi = await BulkAttend(TCODE, ICODE, SSEQUENCE.ToString(), BulkData);
                if (BulkAttendApi.Equals("true"))
                {
                    studentAttendance.Clear();
                    GetData();
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", ErrorMessages.GeneralError , "Ok");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        public async Task<string> BulkAttend(string TERM_CODE, string ITEM_CODE, string SESSION_SEQUENCE, string BulkData)
        {
            try
            {
                var BulkAttendStatus = await DoctorServ.sharedHelper().BulkAttend(TERM_CODE, ITEM_CODE, SESSION_SEQUENCE, BulkData);
                // Clears the loading flag whether or not the call returned a result.
                IsLoading = false;
                // A null reply gets its own alert here and is then passed back to the caller
                // unchanged.
                if (BulkAttendStatus == null)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", ErrorMessages.GeneralError, "ok");
                }
                return BulkAttendStatus;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                // A failure returns null, the same value as a missing reply.
                return null;
            }
        }

    }
}
