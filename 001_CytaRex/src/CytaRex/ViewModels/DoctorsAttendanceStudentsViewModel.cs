/*
 * Drives attendance-taking for one section session, keyed by term code, item code and session
 * sequence. Construction stores those keys and starts GetData, which loads the allowed statuses
 * and then the student rows, sets each row's status icon from its current code, and raises
 * DataIsFilled. The checkbox helpers mark rows through each row's img string and toggle
 * StatuesButton. DoStatus then gathers the marked rows into BULKDATA, serializes them to JSON and
 * posts them through BulkAttend, keeping the service reply in BULK_DATA.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using PELDADOR.Helpers;
using PELDADOR.Models.Attendance.Doctors;
using CytaRex.Localization;

namespace CytaRex.ViewModels
{
    public class DoctorsAttendanceStudentsViewModel : BaseViewModel
    {
        List<AttendanceSectionStudents> _AttendanceSectionStudents;
        public List<AttendanceSectionStudents> AttendanceStudentsList
        {
            get { return  _AttendanceSectionStudents; }
            set { SetProperty(ref _AttendanceSectionStudents, value); }
        }

        bool _StatuesButton;
        public bool StatuesButton
        {
            get { return _StatuesButton; }
            set { SetProperty(ref _StatuesButton, value); }
        }

        bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set { SetProperty(ref _IsChecked, value); }
        }

        /// <summary>
        /// Raw reply from the last BulkAttend call made by DoStatus; it is null when the service
        /// returned nothing.
        /// </summary>
        public string BULK_DATA;

        public List<AttendStatus> GetAttendStatus { get; set; }

        public string[] DoAttendStatus { get; set; }

        public DefaultAttendStatus DefaultAttendStatus;
        public string BulkAttendStatus { get; set; }

        /// <summary>
        /// Session keys captured by the constructor and reused for both the student fetch and the
        /// bulk submit.
        /// </summary>
        public string TCODE;
        public string ICODE;
        public float SSEQUENCE;

        bool _isCheckedall;
        public bool isCheckedall
        {
            get { return _isCheckedall; }
            set { SetProperty(ref _isCheckedall, value); }
        }

        /// <summary>
        /// Rows built by the most recent DoStatus call; this list is the payload that is serialized
        /// and sent.
        /// </summary>
        public List<StudentAttend> BULKDATA { get; set; }
        public event FillingData DataIsFilled;

        public int studentchecked { get; set; }

        /// <summary>
        /// GetData is async void, so the constructor returns before the data arrives; callers must
        /// learn of completion through DataIsFilled.
        /// </summary>
        public DoctorsAttendanceStudentsViewModel(string TERM_CODE, string ITEM_CODE, float SESSION_SEQUENCE)
        {
            TCODE = TERM_CODE;

            ICODE = ITEM_CODE;
            SSEQUENCE = SESSION_SEQUENCE;

            BULKDATA = new List<StudentAttend>();
            GetData();

        }

        public async void GetData()
        {
            IsLoading = true;

            // The statuses are awaited first, so GetAttendStatus is already set when DataIsFilled
            // fires for the students.
            await getAttendStatus();
            AttendanceStudentsList = await DoctorServicesHelper.sharedHelper().GetDoctorAttendanceSectionStudents(TCODE, ICODE, SSEQUENCE);
            // Walks the rows from last to first: i is one past the row used, so i - 1 runs from
            // Count - 1 down to 0, and an empty list skips the loop.
            for(int i=AttendanceStudentsList.Count;i !=0;i--)
            {
                // Codes AB, PR and L2 each get a visible status icon; any other code leaves
                // ShowStatus and showstatusimg as the row already had them.
                switch (AttendanceStudentsList[i - 1].ATTEND_STATUS_CODE)
                {

                    case "AB":
                        AttendanceStudentsList[i - 1].ShowStatus = true;
                        AttendanceStudentsList[i - 1].showstatusimg = "absent1.png";
                        break;
                    case "PR":
                        AttendanceStudentsList[i - 1].ShowStatus = true;
                        AttendanceStudentsList[i - 1].showstatusimg = "present1.png";
                        break;
                    case "L2":
                        AttendanceStudentsList[i - 1].ShowStatus = true;
                        AttendanceStudentsList[i - 1].showstatusimg = "Late1.png";
                        break;

                }
            }
            IsLoading = false;
            // The empty check runs only after IsLoading is cleared; an empty list shows a message
            // instead of raising DataIsFilled.
            if (AttendanceStudentsList.Count == 0)
            {
                this.Showresponse(Messages1.NoStudent);
            }
            else
            {
                DataIsFilled();
            }

        }

        /// <summary>
        /// GetData does not call this, so DefaultAttendStatus stays unset until some caller runs
        /// it.
        /// </summary>
        public async void GetDefaultAttendStatus()
        {
            DefaultAttendStatus = await DoctorServicesHelper.sharedHelper().GetDefaultAttendStatus();

        }


        public async System.Threading.Tasks.Task getAttendStatus()
        {
            GetAttendStatus = await DoctorServicesHelper.sharedHelper().GetAttendStatus();

        }

        /// <summary>
        /// Sends status Y for every row whose checkbox image is "chked.png", clears those
        /// checkboxes and updates their icons. BULKDATA holds only this call's students.
        /// </summary>
        public async void DoStatus(string Y)
        {
            // Cleared first so that a second submit does not resend the students from an earlier
            // one.
            BULKDATA.Clear();

            for (int i = AttendanceStudentsList.Count; i != 0; i--)
            {
                StudentAttend bulkdata;

                // A row is selected only when its img string equals the checked marker that
                // chackboxall also writes.
                if (AttendanceStudentsList[i - 1].img == "chked.png")
                {
                    bulkdata = new StudentAttend();

                    bulkdata.STUDENT_PIDM = AttendanceStudentsList[i-1].STUDENT_PIDM.ToString();

                    bulkdata.ATTEND_STATUS_CODE = Y;

                    bulkdata.ACTUAL_ATTEND_TIME = "";
                    bulkdata.ATTEND_NOTE = "";
                    BULKDATA.Add(bulkdata);
                    AttendanceStudentsList[i - 1].img = "unchked.png";
                    AttendanceStudentsList[i - 1].isChecked = false;
                    // The view model's own IsChecked flag is cleared once any row is sent; if no
                    // row was marked, it keeps its value.
                    IsChecked = false;

                    // Uses the same code-to-icon mapping as GetData, so the list shows the new
                    // status before the server replies.
                    switch (Y)
                    {

                        case "AB":
                            AttendanceStudentsList[i - 1].ShowStatus = true;
                            AttendanceStudentsList[i - 1].showstatusimg = "absent1.png";
                            break;
                        case "PR":
                            AttendanceStudentsList[i - 1].ShowStatus = true;
                            AttendanceStudentsList[i - 1].showstatusimg = "present1.png";
                            break;
                        case "L2":
                            AttendanceStudentsList[i - 1].ShowStatus = true;
                            AttendanceStudentsList[i - 1].showstatusimg = "Late1.png";
                            break;

                    }
                }
            }
            // The button is disabled even when nothing was marked; in that case an empty list is
            // still serialized as [] and sent.
            StatuesButton = false;
            var data = JsonConvert.SerializeObject(BULKDATA);

            IsLoading = true;

            // SSEQUENCE is a float and ToString() uses the current culture; for example, 2.5
            // becomes "2,5" under a comma-decimal culture.
            var result = await BulkAttend(TCODE, ICODE, SSEQUENCE.ToString(), data);
            BULK_DATA = result;

            IsLoading = false;
        }
        /// <summary>
        /// Stores the service reply in BulkAttendStatus and returns it; a null reply shows the
        /// network error message and is still returned as null.
        /// </summary>
        public async System.Threading.Tasks.Task<string> BulkAttend(string TERM_CODE, string ITEM_CODE,
       string SESSION_SEQUENCE,
       string BulkData)
        {

            IsLoading = true;

            BulkAttendStatus = await DoctorServicesHelper.sharedHelper().BulkAttend(TERM_CODE,
            ITEM_CODE,
            SESSION_SEQUENCE,
            BulkData);

            // This clears IsLoading before DoStatus clears it again, so the loading state ends as
            // soon as the service replies.
            IsLoading = false;
            if (BulkAttendStatus == null)
            {
                this.Showresponse(CytaRex.Localization.Messages.NetworkError);
            }
            return BulkAttendStatus;

        }


        /// <summary>
        /// Writes the checked or unchecked marker into every row's img and enables StatuesButton
        /// only for the all-checked case; the parameter hides the IsChecked property inside this
        /// method.
        /// </summary>
        public void chackboxall(bool IsChecked)
        {

            if (IsChecked)
            {
                for (int i = AttendanceStudentsList.Count; i != 0; i--)
                {
                    AttendanceStudentsList[i - 1].img = "chked.png";
                }

                StatuesButton = true;
            }
            else
            {
                for (int i = AttendanceStudentsList.Count; i != 0; i--)
                {
                    AttendanceStudentsList[i - 1].img = "unchked.png";
                }
                StatuesButton = false;
            }
        }

        /// <summary>
        /// Any non-zero count of checked rows, including a negative one, enables the action button;
        /// only zero disables it.
        /// </summary>
        public void chackboxForOne(int checkNum)
        {
            if (checkNum == 0)
            {
                StatuesButton = false;
            }

            else
            {
                StatuesButton = true;

            }





        }

        public delegate void FillingData();
    }
}
