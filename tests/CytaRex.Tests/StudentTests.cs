/*
 * Exercises the logged-in student screens. xUnit builds a new instance per test, so each test gets
 * its own PhoneDriver, logged in by the constructor and logged out by Dispose. Open reaches a
 * screen by a Messages key from the side menu. Said captures console output while an action runs.
 * All walks the logical tree, so tests can set entries and switches directly before pressing the
 * GPA button. Tests that switch user call Dispose themselves and log in again on the same driver.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CytaRex.Forms;
using CytaRex.Localization;
using CytaRex.Localization.Academic;
using CytaRex.Localization.Academic.Student;
using PELDADOR.Forms;
using Xamarin.Forms;
using Xunit;
using ZXing.Net.Mobile.Forms;

namespace CytaRex.Tests
{
    [Collection("phone")]
    public class StudentTests : IDisposable
    {
        PhoneDriver phone = new PhoneDriver();

        public StudentTests() => phone.LogIn("1900001", "ahmad123");

        public void Dispose()
        {
            // Returns without logging out when userType is -1.
            if (UserHelper.sharedHelper().userType == -1) return;
            // logoutUser returns a task; polling it with Look rather than blocking keeps the
            // driver stepping while the logout runs.
            var logout = XamarinApplication.s.homeViewModel.logoutUser();
            while (!logout.IsCompleted) phone.Look();
        }

        static string SendDoc(string key) => new System.Resources.ResourceManager("CytaRex.Localization.LocalSendDocMsg", typeof(XamarinApplication).Assembly).GetString(key);

        string Open(string menuEntry)
        {
            phone.Menu();
            phone.Do(Messages.ResourceManager.GetString(menuEntry));
            return phone.Look(300);
        }

        string Said(Action act)
        {
            var console = Console.Out;
            var said = new StringWriter();
            Console.SetOut(said);
            try { act(); } finally { Console.SetOut(console); }
            return said.ToString();
        }

        /// <summary>
        /// Yields the element itself when it is a T, then recurses through LogicalChildren depth
        /// first, so results come in tree order; Grades relies on that order to pair marks with
        /// course entries.
        /// </summary>
        static IEnumerable<T> All<T>(Element e) => (e is T t ? new[] { t } : new T[0])
            .Concat(((IElementController)e).LogicalChildren.SelectMany(All<T>));

        void Grades(params string[] marks)
        {
            var entries = All<Entry>(phone.Activity.CurrentPage).ToList();
            // Marks fill the first entries in tree order; entries beyond the marks keep their
            // text, and more marks than entries would throw.
            for (var i = 0; i < marks.Length; i++) entries[i].Text = marks[i];
            phone.Do(LocalGPACalculator.BTNCalculateGPA);
        }

        [Fact]
        public void HomeShowsTodaysClassGpaNewsAndUnreadBadge()
        {
            // Maps each weekday to the course expected on the home card; the lookup uses
            // DateTime.Now, so the entry checked depends on the day the test runs.
            var today = new Dictionary<DayOfWeek, string> { [DayOfWeek.Saturday] = "CPIT-285", [DayOfWeek.Sunday] = "CPIT-221", [DayOfWeek.Monday] = "CPIT-250",
                [DayOfWeek.Tuesday] = "CPIT-221", [DayOfWeek.Wednesday] = "CPIT-250", [DayOfWeek.Thursday] = "CPIT-221", [DayOfWeek.Friday] = "CPIT-285" };
            var page = Assert.IsType<StudentMainView>(phone.Activity.CurrentPage);
            var shown = phone.Look();

            Assert.Contains(today[DateTime.Now.DayOfWeek], shown);
            Assert.Contains("4.36", shown);
            Assert.Contains("الجامعة تطلق منصة الخدمات الإلكترونية الجديدة", shown);
            // The expected badge image comes from the first unread entry:
            // notifications_button1.png when its count is above zero, otherwise
            // notifications_button.png.
            var unread = ((StudentHomeViewModel)page.BindingContext).unread[0].UnReadCount;
            Assert.Contains(unread > 0 ? "(notifications_button1.png)" : "(notifications_button.png)", shown);
        }

        [Fact]
        public void ScheduleShowsTheStudentsWeek()
        {
            var shown = Open("schedule");

            Assert.IsType<ScheduleView>(phone.Activity.CurrentPage);
            Assert.Contains("CPIT-221 / A1  08:00 - 08:50  35 - 112", shown);
            Assert.Contains("CPIT-250", shown);
            Assert.Contains("CPIT-285", shown);
            Assert.DoesNotContain("STAT-110", shown);
        }

        [Fact]
        public void LocationButtonOpensTheClassroomMap()
        {
            Open("schedule");

            Assert.Contains("open https://maps.google.com/?q=21.4951,39.2449", Said(() => phone.Do(LocalSchedule.BTNlocation)));
        }

        [Fact]
        public void ReminderSwitchAndLeadTimeScheduleAlarmsBeforeEachClass()
        {
            Open("schedule");
            phone.Do("switch: off");

            // Choosing lead-time "2" while reminders are enabled prints the alarms scheduled for
            // ScheduledNotificationReceiver; two of them are checked, then switching the other way
            // must clear them.
            var said = Said(() => phone.Do(LocalSchedule.PIKSTime, "2"));
            Assert.Contains("12:45 for ScheduledNotificationReceiver", said);
            Assert.Contains("07:45 for ScheduledNotificationReceiver", said);
            Assert.Contains("notifications cleared", Said(() => phone.Do("switch: on")));
        }

        [Fact]
        public void MessageToTheCourseDoctorReachesTheDoctorsInbox()
        {
            // A six-character random suffix makes the message unique, so the inbox check cannot
            // match text left by an earlier run.
            var text = "سؤال عن المحاضرة " + Guid.NewGuid().ToString("N").Substring(0, 6);
            phone.Do(LocalSchedule.LBLSendMsg);
            phone.Do("editor", text);
            Assert.Contains(SendDoc("AlertComfirmation"), phone.Do("link: " + SendDoc("BTNSend")));
            phone.Answer("1");
            // Logs the student out mid-test so a doctor can log in on the same driver; teardown
            // then logs the doctor out instead.
            Dispose();

            phone.LogIn("4001", "khalid123");
            Assert.Contains(text, Open("inbox"));
        }

        [Fact]
        public void TranscriptShowsOneTermOrAllTerms()
        {
            Open("transcript");

            // Picker value "1" shows a single term and "0" all terms; CPIT-110 appearing only in
            // the second tells the two apart.
            var term = phone.Do(LocalTranscript.LBLTitle, "1");
            Assert.Contains("CPIT-201", term);
            Assert.DoesNotContain("CPIT-110", term);
            var all = phone.Do(LocalTranscript.LBLTitle, "0");
            Assert.Contains("CPIT-201", all);
            Assert.Contains("CPIT-110", all);
        }

        [Fact]
        public void StudentInfoShowsPersonalAndAcademicData()
        {
            var shown = Open("presonalView");

            Assert.Contains("1109876543", shown);
            Assert.Contains("نظم المعلومات", shown);
            Assert.Contains("4.36", shown);
        }

        [Fact]
        public void StudentCardBarcodeEncodesTheStudentNumber()
        {
            Assert.Contains("(barcode 1900001)", Open("StudentCard"));

            var barcode = All<ZXingBarcodeImageView>(phone.Activity.CurrentPage).Single();
            // Decodes one row of the rendered matrix with a Code 128 reader, so the drawn bars are
            // checked, not only the bound value.
            Assert.Equal("1900001", new ZXing.OneD.Code128Reader().decodeRow(0, barcode.Matrix.getRow(25, null), null).Text);
        }

        [Fact]
        public void GpaCalculatorPredictsTheGpaFromTheGrades()
        {
            Open("CalculatePredictedGPA");
            Grades("92", "81", "70");

            Assert.Contains("4.200", phone.Look());
        }

        /// <summary>
        /// One row leaves the second grade empty, the other makes it non-numeric; both must raise
        /// the same alert.
        /// </summary>
        [Theory]
        [InlineData("92", "", "70")]
        [InlineData("92", "8a", "70")]
        public void GpaCalculatorRefusesAMissingOrNonNumericGrade(params string[] marks)
        {
            Open("CalculatePredictedGPA");
            Grades(marks);

            Assert.Contains(Messages1.CheckGradesEntry, phone.Look());
            phone.Answer("1");
        }

        [Fact]
        public void GpaCalculatorRefusesExcludingEveryCourse()
        {
            Open("CalculatePredictedGPA");
            // Toggles every switch on the calculator page, which the test takes as excluding each
            // course.
            foreach (var exclude in All<Switch>(phone.Activity.CurrentPage).ToList()) exclude.IsToggled = true;
            phone.Do(LocalGPACalculator.BTNCalculateGPA);

            Assert.Contains(Messages1.CantExcludeAllCourses, phone.Look());
            phone.Answer("1");
        }

        [Fact]
        public void AStudentWithNoClassesSeesNoLecturesAndTheSchedulesMessage()
        {
            // Replaces the default student with one who has no classes; each empty screen below
            // shows an alert that must be answered before the next step.
            Dispose();
            phone.LogIn("1900003", "huda123");
            Assert.Contains(LocalSchedule.LBLNoLectures, phone.Look());

            Assert.Contains("لا يوجد جدول حالياً", Open("schedule"));
            phone.Answer("1");
            // After the no-schedule alert, the reminder switch must show as disabled.
            Assert.Contains("switch: off (disabled)", phone.Look());
            Assert.Contains("لا يوجد جدول حالياً", Open("CalculatePredictedGPA"));
            phone.Answer("1");
            Assert.Contains(Messages.LBLNoRes, Open("FinalExamsSchedule"));
        }

        [Fact]
        public void AnEmptyMessageIsNotSent()
        {
            phone.Do(LocalSchedule.LBLSendMsg);

            Assert.Contains(SendDoc("AlertRequiredMsg"), phone.Do("link: " + SendDoc("BTNSend")));
            phone.Answer("1");
        }
    }
}
