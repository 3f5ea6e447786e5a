/*
 * Tests the doctor's side of the app: the home page, messaging one student or a whole section from
 * the schedule, attendance marking, and refusals when sending. Steps adds LogIn, LogOut and Tap to
 * PhoneDriver. Tap finds an action by the text near it on the screen rather than on its own line,
 * which the tests need for rows whose action line shows only a generic label such as "محادثة".
 * Most tests act as the doctor and then log in as a student to check what arrived.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using CytaRex.Forms;
using PELDADOR.Models;
using Xamarin.Forms;
using Xunit;

namespace CytaRex.Tests
{
    static class Steps
    {
        // A fresh PhoneDriver shares this process's helpers; a phone that starts anew has no doctor's schedule cached.
        public static void LogIn(this PhoneDriver phone, string user, string password)
        {
            EmployeeServiceHelper.sharedHelper().doctorSchedule = null;
            phone.Menu();
            phone.Do("button: تسجيل الدخول");
            phone.Do("اسم المستخدم", user);
            phone.Do("كلمة المرور", password);
            phone.Do("button: تسجيل الدخول");
            phone.Look(1000);
        }

        public static void LogOut(this PhoneDriver phone)
        {
            phone.Menu();
            phone.Tap("تسجيل الخروج");
        }

        // Taps the numbered action on the first line showing `then` after (or, with above, before) the first `text`; without `then`, the nearest number above `text`.
        public static string Tap(this PhoneDriver phone, string text, string then = null, string argument = null, bool above = false)
        {
            phone.Look();
            // Renders the page again with a fresh Screen, because only the Screen that produced
            // the text holds the Actions its numbers index.
            var screen = new Screen();
            var shown = screen.Page(phone.Activity.CurrentPage);
            var at = shown.IndexOf(text);
            // With above, LastIndexOf searches backward from the match of text, so it finds the
            // nearest then before it; otherwise IndexOf finds the first then after it.
            if (at >= 0 && then != null) at = above ? shown.LastIndexOf(then, at) : shown.IndexOf(then, at);
            Assert.True(at >= 0, $"no '{text}' / '{then}' on:\n{shown}");
            // The last "[n]" before the position found is the number opening that line; for
            // example, with "[2] CPIT-250\n[3] محادثة", Tap("CPIT-250", "محادثة") picks 3. If no
            // number comes before the position, Last throws.
            var number = Regex.Matches(shown.Substring(0, at), @"\[(\d+)\]").Last().Groups[1].Value;
            // Screen numbers start at 1 and Actions at 0, so 3 calls Actions[2].
            screen.Actions[int.Parse(number) - 1](argument);
            // Returns the screen after a short settle, so callers can assert on the action's
            // result.
            return phone.Look(300);
        }
    }

    [Collection("phone")]
    public class DoctorTests
    {
        [Fact]
        public void DoctorHomeShowsTodaysClassesTheNewsAndTheUnreadBell()
        {
            var phone = new PhoneDriver();
            // Logging in as 4002 and then 4001 means the home checked is the second login's.
            phone.LogIn("4002", "mona123");
            phone.LogOut();
            phone.LogIn("4001", "khalid123");

            var home = Assert.IsType<DoctortMainView>(phone.Activity.CurrentPage);
            var shown = phone.Look(1500);
            // The expected text depends on today's weekday: Tuesday expects CPIT-221, Monday
            // CPIT-250, and Friday or Saturday the no-lectures text.
            var today = DateTime.Now.DayOfWeek switch
            {
                DayOfWeek.Sunday or DayOfWeek.Tuesday or DayOfWeek.Thursday => "CPIT-221",
                DayOfWeek.Monday or DayOfWeek.Wednesday => "CPIT-250",
                _ => "لا توجد محاضرات"
            };
            Assert.True(shown.Contains(today), shown);
            Assert.Contains("بدء التسجيل في ملتقى التوظيف السنوي", shown);
            // The bell is the first toolbar item; this icon file is the one expected while
            // notifications are unread.
            Assert.Equal("notifications_button1.png", ((FileImageSource)home.ToolbarItems[0].IconImageSource).File);
        }

        [Fact]
        public void ScheduleListsASectionsStudentsAndMessagesOneOfThem()
        {
            var phone = new PhoneDriver();
            phone.LogIn("4001", "khalid123");
            phone.Menu();
            phone.Tap("جدول عضو هيئة التدريس");
            Assert.IsType<PELDADOR.Forms.ScheduleView>(phone.Activity.CurrentPage);

            phone.Tap("CPIT-250", "محادثة");
            // Option "2" of the dialog that the chat action opens leads to a list of the section's
            // students; in the next test option "1" opens SendDoctorMessage for the whole section.
            phone.Answer("2");
            Assert.Contains("أحمد علي الزهراني -- 1900001", phone.Look());
            phone.Do("أحمد علي الزهراني");
            phone.Do("editor", "See me after the CPIT-250 lecture");
            phone.Do("link: إرسال");
            Assert.Contains("تم إرسال الرسالة", phone.Look());
            // Dismisses the confirmation dialog before logging out.
            phone.Answer("1");

            phone.LogOut();
            phone.LogIn("1900001", "ahmad123");
            phone.Menu();
            phone.Tap("البريد الوارد");
            Assert.Contains("See me after the CPIT-250 lecture", phone.Look());
        }

        [Fact]
        public void ScheduleMessagesAllStudentsOfASection()
        {
            var phone = new PhoneDriver();
            phone.LogIn("4001", "khalid123");
            phone.Menu();
            phone.Tap("جدول عضو هيئة التدريس");
            phone.Tap("CPIT-221", "محادثة");
            phone.Answer("1");
            Assert.IsType<SendDoctorMessage>(phone.Activity.CurrentPage);
            phone.Do("editor", "CPIT-221 moves to room 300");
            phone.Do("link: إرسال");
            phone.Answer("1");

            // Each student in the CPIT-221 section must have received the same message.
            foreach (var (user, password) in new[] { ("1900001", "ahmad123"), ("1900002", "sara123") })
            {
                phone.LogOut();
                phone.LogIn(user, password);
                phone.Menu();
                phone.Tap("البريد الوارد");
                Assert.Contains("CPIT-221 moves to room 300", phone.Look());
            }
        }

        [Fact]
        public void AttendanceMarksOneStudentLateAndAWholeSectionPresent()
        {
            var phone = new PhoneDriver();
            phone.LogIn("4001", "khalid123");
            phone.Menu();
            phone.Tap("حضور أعضاء هيئة التدريس");
            Assert.IsType<DoctorAttendanceScheduleView>(phone.Activity.CurrentPage);

            phone.Tap("CPIT-250");
            Assert.IsType<DoctorAttendanceStudentsView>(phone.Activity.CurrentPage);
            // The student is marked absent and then late, and the student's report below must show
            // Late, so the later mark replaces the earlier one.
            phone.Tap("1900001");
            phone.Do("غائب");
            phone.Tap("1900001");
            phone.Do("متأخر");
            phone.Back();
            phone.Tap("CPIT-221");
            phone.Tap("تحديد الكل");
            phone.Do("حاضر");
            // After "تحديد الكل" and marking everyone present, the present action shows as
            // disabled.
            Assert.Contains("حاضر (disabled)", phone.Look());

            phone.LogOut();
            phone.LogIn("1900001", "ahmad123");
            phone.Menu();
            phone.Tap("تقرير الحضور");
            Assert.Contains("Late", phone.Tap("CPIT-250", "تقرير الحضور"));
            phone.Back();
            Assert.Contains("Present", phone.Tap("CPIT-221", "تقرير الحضور"));
        }

        [Theory]
        [InlineData("", "الرسالة مطلوبة")]
        [InlineData("A section he does not teach", "لم يتم الإرسال")]
        public void SendingToASectionRefusesAnEmptyTextOrAnotherDoctorsSection(string text, string alert)
        {
            var phone = new PhoneDriver();
            phone.LogIn("4001", "khalid123");
            // Builds the page for a hand-made Schedule instead of reaching it through the schedule
            // screen; the second case expects the send to be refused for this CRN.
            var page = new SendDoctorMessage(new SendMsgViewModel(new Schedule { DOCTOR_ID = "4001", CRN = "31204", TERM = "144810" }));
            // Pushing onto the flyout's Detail navigation makes this page the current page that
            // phone.Do acts on.
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(page);
            phone.Do("editor", text);
            page.SendMessage();

            Assert.Contains(alert, phone.Look());
        }

        [Fact]
        public void AttendanceOfASessionWithNoStudentsSaysSo()
        {
            var phone = new PhoneDriver();
            phone.LogIn("4001", "khalid123");
            // Pushed directly onto the Detail navigation rather than reached through the
            // attendance schedule.
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new DoctorAttendanceStudentsView("144810", "Z", 1, "none"));

            Assert.Contains("لا يوجد طلاب", phone.Look(300));
        }
    }
}
