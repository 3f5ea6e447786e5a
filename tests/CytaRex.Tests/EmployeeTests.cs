/*
 * Exercises the employee screens: news, circulars and decisions, electronic transactions,
 * correspondence, salary statements, personal data, vacations, permission and visa forms and the
 * strategy tasks. Each test builds its own PhoneDriver through LogIn or Open, so switching users
 * in the middle of a test starts from a freshly constructed driver. Alert reads a dialog, checks
 * that it is one, answers it and hands back its text, so a test can assert on the message and
 * still leave no dialog pending. Opened captures what the driver writes to the console while an
 * action runs, which is where requests to open files or links appear.
 */
using System;
using System.IO;
using CytaRex.Forms;
using CytaRex.Localization.Employee;
using Xunit;

namespace CytaRex.Tests
{
    [Collection("phone")]
    public class EmployeeTests
    {
        static PhoneDriver LogIn(string user, string password)
        {
            var phone = new PhoneDriver();
            phone.LogIn(user, password);
            return phone;
        }

        /// <summary>
        /// Opens the side menu and taps the row whose text contains menuRow, then waits for 500 ms
        /// of quiet so the opened page has loaded before its text is read.
        /// </summary>
        static PhoneDriver Open(string user, string password, string menuRow)
        {
            var phone = LogIn(user, password);
            phone.Menu();
            phone.Do(menuRow);
            phone.Look(500);
            return phone;
        }

        /// <summary>
        /// Console.Out is restored in the finally block, so a failing action cannot leave the
        /// console redirected for later tests; only the text written while act ran is returned.
        /// </summary>
        static string Opened(Action act)
        {
            var was = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try { act(); } finally { Console.SetOut(was); }
            return output.ToString();
        }

        /// <summary>
        /// The rendered text is read before answering with "1", so the returned string still holds
        /// the alert message.
        /// </summary>
        static string Alert(PhoneDriver phone)
        {
            var shown = phone.Look(300);
            Assert.StartsWith("=== ALERT", shown);
            phone.Answer("1");
            return shown;
        }

        [Fact]
        public void HomeShowsNewsCircularsAndDecisions()
        {
            var phone = LogIn("5001", "faisal123");

            Assert.IsType<EmployeeMainView>(phone.Activity.CurrentPage);
            var shown = phone.Look(500);
            Assert.Contains("الجامعة تطلق منصة الخدمات الإلكترونية الجديدة", shown);
            Assert.Contains("تعميم بشأن تحديث البيانات الوظيفية -- 1448/3/22", shown);
            Assert.Contains("قرار اعتماد التقويم الجامعي -- 1448/3/15", shown);
        }

        [Fact]
        public void CircularsSearchedByDateOpenTheirAttachment()
        {
            var phone = Open("5001", "faisal123", "التعاميم والقرارات");
            // The decisions tab is opened first, so the date search below runs after switching
            // tabs.
            Assert.Contains("قرار اعتماد التقويم الجامعي", phone.Do("button: القرارات"));

            phone.Do("(yyyy)", "1448");
            phone.Do("(mm)", "3");
            phone.Do("(dd)", "22");
            // The search button is matched by the glyph character in its label.
            var found = phone.Do("button: \uf002");
            Assert.Contains("تعميم بشأن تحديث البيانات الوظيفية", found);
            Assert.DoesNotContain("تعميم بشأن مواعيد الدوام", found);

            // Tapping the first "item:" line must make the driver report opening a file ending in
            // .pdf.
            Assert.Matches(@"\[phone\] open .*\.pdf", Opened(() => { phone.Do("item:"); phone.Look(500); }));
        }

        [Theory]
        [InlineData("1448", "3", "", "يوم")]
        [InlineData("1448", "13", "5", "الشهر")]
        [InlineData("1440", "1", "1", "لا يوجد تعاميم او قرارات في التاريخ المحدد")]
        public void CircularsSearchRefusesABadDateAndSaysWhenNothingIsFound(string year, string month, string day, string alert)
        {
            var phone = Open("5001", "faisal123", "التعاميم والقرارات");
            phone.Do("(yyyy)", year);
            phone.Do("(mm)", month);
            phone.Do("(dd)", day);
            phone.Do("button: \uf002");
            Assert.Contains(alert, Alert(phone));
        }

        [Fact]
        public void InboxOpensATransactionAndDownloadsItsAttachment()
        {
            var phone = Open("5002", "noura123", "المعاملة الإلكترونية");
            phone.Do("طلب صيانة أجهزة المكتب");
            phone.Look(500);

            Assert.IsType<ETransDetails>(phone.Activity.CurrentPage);
            // The transaction number must appear on the details page.
            Assert.Contains("1530", phone.Look());
            Opened(() => { phone.Do("maintenance-order.pdf"); phone.Look(500); });
            Assert.Contains("[phone] open file://", Opened(() => { phone.Do("maintenance-order.pdf"); phone.Look(500); }));
        }

        [Fact]
        public void MarkingATransactionKnownTakesItOutOfTheInbox()
        {
            var phone = Open("5001", "faisal123", "المعاملة الإلكترونية");
            phone.Do("تعميم مواعيد الدوام الصيفي");
            phone.Do("button: " + LocalETransDetails.BTNDone);
            // The first answer confirms the action; Alert then reads and answers the result
            // dialog.
            phone.Answer("1");
            Alert(phone);

            Assert.DoesNotContain("تعميم مواعيد الدوام الصيفي", phone.Look(500));
        }

        [Fact]
        public void ReplyingWithNotesTakesATransactionOutOfTheInbox()
        {
            var phone = Open("5001", "faisal123", "المعاملة الإلكترونية");
            phone.Do("طلب نقل خدمات موظف");
            phone.Do("button: " + LocalETransDetails.BTNReply);
            // Until notes are typed, the reply screen shows a disabled control.
            Assert.Contains("(disabled)", phone.Look());
            phone.Do("editor", "تمت الإفادة");
            phone.Do("button: " + LocalETransDetails.BTNDone);
            Assert.Contains(LocalETransDetails.AlertComfirmation, Alert(phone));

            Assert.DoesNotContain("طلب نقل خدمات موظف", phone.Look(500));
        }

        [Fact]
        public void ForwardingToTheManagerPutsTheTransactionInHisInbox()
        {
            var phone = Open("5002", "noura123", "المعاملة الإلكترونية");
            phone.Do("تحديث بيانات الموظفين السنوي");
            phone.Do("button: " + LocalETransDetails.BTNTransfare);
            phone.Do("فيصل ناصر الحربي");
            phone.Do("button: التالي");
            phone.Do("editor", "أرجو الاعتماد");
            phone.Do("button: " + LocalETransDetails.BTNDone);
            Alert(phone);

            // Open builds a new PhoneDriver, whose constructor removes the saved login, so the
            // second user logs in from scratch and reads his own inbox.
            var inbox = Open("5001", "faisal123", "المعاملة الإلكترونية").Look(500);
            // The subject must be followed, across whitespace, by the forwarding employee's name.
            Assert.Matches("تحديث بيانات الموظفين السنوي\\s+نورة إبراهيم السبيعي", inbox);
        }

        [Fact]
        public void ForwardingToNobodyIsRefused()
        {
            var phone = Open("5002", "noura123", "المعاملة الإلكترونية");
            phone.Do("طلب صيانة أجهزة المكتب");
            phone.Do("button: " + LocalETransDetails.BTNTransfare);
            // No recipient is chosen before moving on, so the transaction must stay in the
            // sender's inbox.
            phone.Do("button: التالي");
            phone.Do("editor", "للاطلاع");
            phone.Do("button: " + LocalETransDetails.BTNDone);
            Alert(phone);

            Assert.Contains("طلب صيانة أجهزة المكتب", Open("5002", "noura123", "المعاملة الإلكترونية").Look(500));
        }

        [Fact]
        public void CorrespondenceShowsOutgoingAndIncoming()
        {
            var phone = Open("5001", "faisal123", "المعاملات الإلكترونية");
            Assert.Contains("خطة التدريب السنوية", phone.Look());
            // The inner tab is expected to be selected at first, shown by the named BoxView being
            // visible.
            Assert.True(((Xamarin.Forms.BoxView)phone.Activity.CurrentPage.FindByName("InnerSelected")).IsVisible);
            Assert.Contains("تحديث بيانات الموظفين السنوي", phone.Do("button: خارجي"));
            Assert.Contains("خطة التدريب السنوية", phone.Do("button: داخلي"));
        }

        [Fact]
        public void SalaryStatementIsSent()
        {
            var phone = Open("5002", "noura123", "تعريف بالراتب");
            // The email field is found by its empty placeholder, "entry ()".
            phone.Do("entry ()", "noura@bank.info");
            phone.Do("الجهة الموجه إليها", "البنك الأهلي");
            phone.Do("button: إرسال");
            Assert.Contains(LocalSalary.AlertSalaySent, Alert(phone));
        }

        [Theory]
        [InlineData("", "البنك الأهلي", "AlertRequiredEmail")]
        [InlineData("noura.mail.com", "البنك الأهلي", "AlertIncorrectEmail")]
        [InlineData("noura@mail.com", "", "AlertRequiredSite")]
        public void SalaryStatementNeedsAnEmailAndAnAddressee(string email, string whom, string alert)
        {
            var phone = Open("5002", "noura123", "تعريف بالراتب");
            phone.Do("entry ()", email);
            phone.Do("الجهة الموجه إليها", whom);
            phone.Do("button: إرسال");
            Assert.Contains(LocalSalary.ResourceManager.GetString(alert), Alert(phone));
        }

        [Fact]
        public void EditedContactDetailsShowWhenTheInformationReopens()
        {
            var phone = Open("5002", "noura123", "البيانات الشخصية");
            phone.Do("(tap image edit_icn)");
            phone.Do("الجوال", "0551112233");
            phone.Do("(tap image done)");
            Alert(phone);

            // Reopening with a fresh driver shows the saved value, so the change went to the
            // server rather than staying on the screen.
            Assert.Contains("0551112233", Open("5002", "noura123", "البيانات الشخصية").Look());
        }

        [Theory]
        [InlineData("الجوال", "", "AlertRequiredMobile")]
        [InlineData("الجوال", "جوال", "AlertIncorrectMobile")]
        [InlineData("هاتف العمل", "", "AlertٌRequiredWorkPhoneNo")]
        public void ContactDetailsNeedAMobileAndAWorkPhoneNumber(string field, string value, string alert)
        {
            var phone = Open("5002", "noura123", "البيانات الشخصية");
            // Tap is called with the field label and the image prefix before and after the value
            // is typed; the alert is read after the second call.
            phone.Tap(field, "(tap image", above: true);
            phone.Do(field, value);
            phone.Tap(field, "(tap image", above: true);
            Assert.Contains(LocalEmployeeInfo.ResourceManager.GetString(alert), Alert(phone));
        }

        /// <summary>
        /// Fills year, month, day and number of days, sends, and returns the alert text through
        /// Alert, which also answers it.
        /// </summary>
        static string RequestVacation(string year, string month, string day, string days)
        {
            var phone = Open("5002", "noura123", "الإجازات");
            phone.Do("(سنة)", year);
            phone.Do("(شهر)", month);
            phone.Do("(يوم)", day);
            phone.Do("(عدد أيام الإجازة)", days);
            phone.Do("button: إرسال");
            return Alert(phone);
        }

        [Fact]
        public void RequestedVacationShowsUnderProcess()
        {
            Assert.Contains(LocalVacations.AlertComifrmation, RequestVacation("1448", "8", "1", "3"));

            var phone = Open("5002", "noura123", "الإجازات");
            // Three days from day 1 must appear as a start and end pair, both zero-padded, under
            // the follow-up link.
            Assert.Matches(@"1448/08/01\s+1448/08/03", phone.Do("link: متابعة"));
        }

        [Theory]
        [InlineData("1448", "8", "0", "3", "AlertIncorrectDay")]
        [InlineData("1448", "13", "1", "3", "AlertIncorrectMonth")]
        [InlineData("1448", "8", "1", "ثلاثة", "AlertNumOnly")]
        [InlineData("1448", "8", "1", "40", null)]
        public void VacationRequestsAreChecked(string year, string month, string day, string days, string alert)
        {
            Assert.Contains(alert == null ? "رصيد الإجازات لا يكفي للمدة المطلوبة" : LocalVacations.ResourceManager.GetString(alert), RequestVacation(year, month, day, days));
        }

        /// <summary>
        /// Builds a permission request on a fixed day and sends it without reading the result, so
        /// callers choose how to check the alert.
        /// </summary>
        static PhoneDriver Permission(string type, string leave, string back)
        {
            var phone = Open("5002", "noura123", "الخدمات الإلكترونية");
            phone.Do("button: استئذان");
            // A null type leaves the type picker unset, which the first theory row relies on.
            if (type != null) phone.Do("(نوع الاستئذان)", type);
            phone.Do("(سنة)", "1448");
            phone.Do("(شهر)", "8");
            phone.Do("(يوم)", "5");
            // The time pickers are matched by their initial labels, 09:00 for the return time and
            // 08:00 for leaving.
            phone.Do("time: 09:00", back);
            phone.Do("time: 08:00", leave);
            phone.Do("button: إرسال");
            return phone;
        }

        [Fact]
        public void PermissionAndVisaRequestsShowInTheHistory()
        {
            var phone = Permission("1", "10:00", "11:30");
            Assert.Contains("لقد تم إضافة الطلب", Alert(phone));

            phone.Do("button: التأشيرات");
            phone.Do("(مدة التأشيرة)", "1");
            phone.Do("(رقم الجواز)", "87654321");
            phone.Do("(بيانات طلب أنجز)", "0");
            phone.Do("(رقم الطلب)", "5566");
            phone.Do("(القرارات)", "0");
            phone.Do("button: إرسال");
            Assert.Contains("لقد تم إضافة الطلب", Alert(phone));

            var history = phone.Do("button: متابعة");
            Assert.Contains("طلب استئذان", history);
            // The visa entry must show in the history as the passport number followed by the other
            // values on one line.
            Assert.Contains("87654321 3390 1", history);
        }

        [Theory]
        [InlineData(null, "10:00", "11:30", "EntType")]
        [InlineData("1", "11:30", "10:00", "ReturnNExit")]
        public void PermissionNeedsATypeAndAReturnAfterLeaving(string type, string leave, string back, string alert)
        {
            // Rows cover a missing type and a return time earlier than leaving, looked up in
            // LocalEFormsViewModel.
            Assert.Contains(LocalEFormsViewModel.ResourceManager.GetString(alert), Alert(Permission(type, leave, back)));
        }

        [Fact]
        public void MarzPositionOpensItsTasksAndATasksDetails()
        {
            var phone = Open("5001", "faisal123", "استراتيجية مرز");
            phone.Do("مدير إدارة شؤون الموظفين");
            phone.Look(500);
            phone.Do("أتمتة إجراءات الإجازات");
            // The task's details arrive as an alert that must show its percentage.
            Assert.Contains("40%", Alert(phone));
        }
    }
}
