/*
 * Exercises the student services: exam cards, attendance, financial transactions, the request form
 * and inquiry, loan and subsidy requests, and the alumni card. Screens here load asynchronously,
 * so Until polls the rendered text until an expected string appears, and Row taps a list row even
 * when the matching text sits on a later line of that row. LogIn stores the driver in the phone
 * field so Dispose can clear any open dialogs and log out through the menu after each test. Open
 * logs in, by default as the first student, and taps a menu row.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using CytaRex.Forms;
using Xunit;

namespace CytaRex.Tests
{
    [Collection("phone")]
    public class StudentRequestsTests : IDisposable
    {
        /// <summary>
        /// Set by LogIn and read by Dispose, so every test must log in through LogIn before Dispose
        /// runs.
        /// </summary>
        PhoneDriver phone;

        public void Dispose()
        {
            while (phone.Activity.Dialogs.Count > 0) phone.Answer("2");
            phone.Menu();
            Row(phone, "تسجيل الخروج");
        }

        PhoneDriver LogIn(string user, string password)
        {
            phone = new PhoneDriver();
            phone.LogIn(user, password);
            // Opening the menu is retried until the logout row shows, which confirms login
            // finished and leaves the menu open for Open's Row call.
            Until(phone, "تسجيل الخروج", () => phone.Menu());
            return phone;
        }

        static string Until(PhoneDriver phone, string text, Func<string> look = null)
        {
            var shown = "";
            // Tries at most 50 times; without a look function each try waits for 200 ms of quiet,
            // and a null result from look also falls back to phone.Look. An empty start string
            // makes the first try always run.
            for (var i = 0; i < 50 && !shown.Contains(text); i++) shown = look?.Invoke() ?? phone.Look(200);
            Assert.Contains(text, shown);
            return shown;
        }

        static string Row(PhoneDriver phone, string text)
        {
            phone.Look();
            var screen = new Screen();
            // Renders the page rather than any dialog, and a new Screen's action list matches
            // exactly this rendered text.
            var shown = screen.Page(phone.Activity.CurrentPage);
            // The lazy part skips whole lines that do not start with "[", so the text may lie on a
            // later line of the same numbered row but never in the next row.
            var row = Regex.Match(shown, @"\[(\d+)\] row:\n\s*(?:[^\[\n]*\n\s*)*?" + Regex.Escape(text));
            Assert.True(row.Success, $"no row '{text}' on:\n{shown}");
            // Row numbers on screen start at 1, while the action list starts at 0.
            screen.Actions[int.Parse(row.Groups[1].Value) - 1](null);
            return phone.Look();
        }

        PhoneDriver Open(string item, string user = "1900001", string password = "ahmad123")
        {
            var phone = LogIn(user, password);
            Row(phone, item);
            return phone;
        }

        [Fact]
        public void ExamScheduleOpensAnExamCardWithItsQrCode()
        {
            var phone = Open("جدول الاختبارات النهائية");
            Until(phone, "CPIT-250");

            Row(phone, "تحليل وتصميم النظم");
            Assert.IsType<ExamCardInfoView>(phone.Activity.CurrentPage);
            var card = Until(phone, "(barcode");
            // The QR content is expected as the student number, a number, a text field and a
            // yyyy-MM-dd date, separated by "|".
            Assert.Matches(@"\(barcode 1900001\|\d+\|[^|]+\|\d{4}-\d\d-\d\d\)", card);
            Assert.Contains("تحليل وتصميم النظم - CPIT-250", card);
            Assert.Contains("رقم الهوية: 1109876543", card);
        }

        [Fact]
        public void AttendanceReportOpensOneCoursesSessions()
        {
            var phone = Open("تقرير الحضور");
            Until(phone, "CPIT-221");

            Row(phone, "تقنيات الإنترنت");
            Assert.IsType<StudentCourseAttendanceView>(phone.Activity.CurrentPage);
            Assert.Matches(@"\d{4}/\d\d/\d\d", Until(phone, "CPIT-221"));
        }

        [Fact]
        public void FinanceTransactionsShowTheStudentsAccountRows()
        {
            var shown = Until(Open("الحركات المالية"), "مكافأة شهرية");

            Assert.Contains("990", shown);
            Assert.Contains("رسوم السكن الجامعي", shown);
            Assert.Contains("-1250.50", shown);
        }

        [Fact]
        public void SubmittedRequestShowsInTheInquiryAsNew()
        {
            var phone = Open("تقديم معاملة");
            Until(phone, "الشؤون المالية");
            phone.Do("picker (نوع الطلب)", "0");
            Until(phone, "مراجعة درجة");
            phone.Do("picker (الطلب)", "0");
            // Switching the type after choosing a request makes the request list reload; waiting
            // for a request of the new type keeps the next pick from landing on the old list.
            phone.Do("picker (نوع الطلب)", "1");
            Until(phone, "استرداد رسوم");
            phone.Do("picker (الطلب)", "1");
            phone.Do("editor ()", "استرداد رسوم مقرر محذوف");
            phone.Do("button: إرسال");
            // The request number is taken from the digits inside quotes in the success dialog,
            // then used in the inquiry search.
            var number = Regex.Match(Until(phone, "تم إرسال الطلب بنجاح"), "\"(\\d+)\"").Groups[1].Value;
            phone.Answer("1");

            phone.Menu();
            Row(phone, "الاستعلام عن معاملة");
            phone.Do("entry", number);
            phone.Do("button: بحث");
            var shown = Until(phone, "استرداد رسوم مقرر محذوف");
            Assert.Contains("جديد", shown);
        }

        [Fact]
        public void LoanRequestIsTakenOnceWhilePending()
        {
            var phone = Open("طلب قرض", "1900002", "sara123");
            phone.Do("button: 750");
            phone.Do("link: إرسال");
            Until(phone, "تم تقديم طلب القرض");
            phone.Answer("1");

            // A second send while the first loan is pending must be refused.
            phone.Do("link: إرسال");
            Until(phone, "لديك طلب قرض تحت الدراسة");
        }

        [Fact]
        public void SubsidyRequestIsTakenOncePerTypeWhilePending()
        {
            var phone = Open("طلب إعانة", "1900002", "sara123");
            phone.Do("button: مقطوعة");
            phone.Do("editor ()", "تعطل الحاسب المحمول");
            phone.Do("button: إرسال");
            Until(phone, "تم إرسال");
            phone.Answer("1");

            phone.Do("button: إرسال");
            Until(phone, "لديك طلب إعانة من النوع نفسه تحت الدراسة");
        }

        [Fact]
        public void AlumniCardOpensTheSiteAndTheOffersEnlargeAnImage()
        {
            var phone = Open("بطاقة الخريج");
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            // The console is captured only around the tap, and restored in finally even if the tap
            // fails.
            try { phone.Do("button: اضغط هنا"); }
            finally { Console.SetOut(console); }
            Assert.Contains("[phone] open http", output.ToString());

            phone.Do("button: العروض");
            var shown = Until(phone, "بصريات النخبة");
            Assert.DoesNotContain("فنادق الساحل", shown);
            Assert.Contains("680", shown);
            // Taps the first "(tap)" line, which must open the image viewer.
            phone.Do("(tap)");
            Assert.IsType<OfferImageViewer>(phone.Activity.CurrentPage);
        }

        [Theory]
        [InlineData(false, "نص الطلب", "اختر الحقول الإلزامية")]
        [InlineData(true, "", "الموضوع مطلوب")]
        [InlineData(true, null, "النص طويل")]
        public void NewRequestFormRefusesMissingChoicesOrText(bool choose, string text, string alert)
        {
            var phone = Open("تقديم معاملة");
            Until(phone, "الشؤون الأكاديمية");
            if (choose)
            {
                phone.Do("picker (نوع الطلب)", "0");
                Until(phone, "مراجعة درجة");
                phone.Do("picker (الطلب)", "0");
            }
            // A null text becomes 241 copies of one letter, for the too-long case; an empty string
            // stays empty, for the missing subject case.
            phone.Do("editor ()", text ?? new string('س', 241));
            phone.Do("button: إرسال");
            Until(phone, alert);
        }

        [Theory]
        [InlineData(null, "سبب")]
        [InlineData("button: مستمرة", null)]
        public void SubsidyWithoutTypeOrReasonIsRefused(string type, string reason)
        {
            var phone = Open("طلب إعانة", "1900002", "sara123");
            if (type != null) phone.Do(type);
            if (reason != null) phone.Do("editor ()", reason);
            phone.Do("button: إرسال");
            Until(phone, "يجب اختيار نوع الإعانة وكتابة السبب");
        }

        [Theory]
        [InlineData("1900001", "ahmad123", "9999")]
        [InlineData("1900002", "sara123", "5001")]
        public void InquiryOfAnUnknownOrAnotherStudentsNumberAsksToVerify(string user, string password, string number)
        {
            var phone = Open("الاستعلام عن معاملة", user, password);
            phone.Do("entry", number);
            phone.Do("button: بحث");
            Until(phone, "تحقق من رقم المعاملة");
        }
    }
}
