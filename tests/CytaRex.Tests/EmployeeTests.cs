using System;
using System.IO;
using CytaRex.Forms;
using CytaRex.Localization.Common;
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
            phone.Menu();
            phone.Do("button: " + LocalLogin.BTNSignIn);
            phone.Do(LocalLogin.ENTUserName, user);
            phone.Do(LocalLogin.ENTPassword, password);
            phone.Do("button: " + LocalLogin.BTNSignIn);
            phone.Look(500);
            return phone;
        }

        static PhoneDriver Open(string user, string password, string menuRow)
        {
            var phone = LogIn(user, password);
            phone.Menu();
            phone.Do(menuRow);
            phone.Look(500);
            return phone;
        }

        static string Opened(Action act)
        {
            var was = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try { act(); } finally { Console.SetOut(was); }
            return output.ToString();
        }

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
            Assert.Contains("قرار اعتماد التقويم الجامعي", phone.Do("button: القرارات"));

            phone.Do("(yyyy)", "1448");
            phone.Do("(mm)", "3");
            phone.Do("(dd)", "22");
            var found = phone.Do("button: \uf002");
            Assert.Contains("تعميم بشأن تحديث البيانات الوظيفية", found);
            Assert.DoesNotContain("تعميم بشأن مواعيد الدوام", found);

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
            Assert.Contains("(disabled)", phone.Look());
            phone.Do("editor", "تمت الإفادة");
            phone.Do("button: " + LocalETransDetails.BTNDone);
            Alert(phone);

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

            var inbox = Open("5001", "faisal123", "المعاملة الإلكترونية").Look(500);
            Assert.Matches("تحديث بيانات الموظفين السنوي\\s+نورة إبراهيم السبيعي", inbox);
        }

        [Fact]
        public void ForwardingToNobodyIsRefused()
        {
            var phone = Open("5002", "noura123", "المعاملة الإلكترونية");
            phone.Do("طلب صيانة أجهزة المكتب");
            phone.Do("button: " + LocalETransDetails.BTNTransfare);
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
            Assert.Contains("تحديث بيانات الموظفين السنوي", phone.Do("button: خارجي"));
            Assert.Contains("خطة التدريب السنوية", phone.Do("button: داخلي"));
        }

        [Fact]
        public void SalaryStatementIsSent()
        {
            var phone = Open("5002", "noura123", "تعريف بالراتب");
            phone.Do("entry ()", "noura@mail.com");
            phone.Do("الجهة الموجه إليها", "البنك الأهلي");
            phone.Do("button: إرسال");
            Assert.Contains(LocalSalary.AlertSalaySent, Alert(phone));
        }
    }
}
