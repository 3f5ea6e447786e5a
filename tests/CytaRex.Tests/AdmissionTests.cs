/*
 * Walks an applicant through the admission side: signing in from the public tile, seeing
 * registration data, confirming an offered seat and following the admission steps. Login builds a
 * fresh PhoneDriver, sets the id_NUMBER and Password entries straight on the page, sends, and
 * returns the driver for the rest of the test. Labels come from the LocalAdmission resource sets
 * through PublicTests.Text, and the checked data are fixed Arabic texts.
 */
using CytaRex.Localization;
using Xamarin.Forms;
using Xunit;

namespace CytaRex.Tests
{
    [Collection("phone")]
    public class AdmissionTests
    {
        static string Text(string key) => PublicTests.Text("LocalAdmissionConfirmation", key);

        static PhoneDriver Login(string id, string password, bool remember = false)
        {
            var phone = new PhoneDriver();
            phone.Do(PublicTests.Tile(Messages.AdmissionLogin));
            var page = (ContentPage)phone.Activity.CurrentPage;
            // The entries are set by name on the page rather than typed through the driver; a null
            // password leaves the field empty, which the refusal test relies on.
            page.FindByName<Entry>("id_NUMBER").Text = id;
            page.FindByName<Entry>("Password").Text = password;
            if (remember) phone.Do("unchked.png");
            phone.Do(PublicTests.Text("LocalAdmissionLogin", "BTNSend"));
            phone.Look(300);
            return phone;
        }

        [Fact]
        public void ApplicantLogsInToTheAdmissionServicesAndIsRememberedWithoutAPlainPassword()
        {
            var phone = Login("1087654321", "omar2025", remember: true);

            Assert.IsType<AdmServiceView>(phone.Activity.CurrentPage);
            // Remembering must not put the password in Application.Current.Properties, yet a newly
            // built login page still fills it in, so it is kept elsewhere.
            Assert.False(Application.Current.Properties.ContainsKey("password"));
            Assert.Equal("omar2025", new AdmissionLoginView().FindByName<Entry>("Password").Text);
        }

        [Theory]
        [InlineData("1087654321", "omar2024", "LBLCSInfoisError")]
        [InlineData("1087654321", null, "LBLCSFillTheFields")]
        public void AdmissionLoginRefusesAWrongPasswordAndEmptyFields(string id, string password, string alert)
        {
            var phone = Login(id, password);

            Assert.Contains(PublicTests.Text("LocalAdmissionLogin", alert), phone.Look());
            phone.Answer("1");
            Assert.IsType<AdmissionLoginView>(phone.Activity.CurrentPage);
        }

        [Fact]
        public void ApplicantSeesTheirDataChoicesAndFilesAndCannotConfirmBeforeAcceptance()
        {
            var phone = Login("1087654321", "omar2025");
            phone.Do(Text("LBLRegistrationData"));
            var shown = phone.Look(300);

            // 1087654321 has no admission decision yet, so the not-yet-issued notice shows and the
            // confirm label is absent.
            Assert.Contains("78.2", shown);
            Assert.Contains("كلية الهندسة", shown);
            Assert.Contains("الشهادة الثانوية * ", shown);
            Assert.Contains("لم يصدر قرار قبولك بعد", shown);
            Assert.DoesNotContain(Text("LBLConfirmTheData"), shown);
        }

        [Fact]
        public void AcceptedApplicantConfirmsTheSeatOnce()
        {
            var phone = Login("1098765432", "reem2025");
            phone.Do(Text("LBLRegistrationData"));
            // 1098765432 is accepted, so the confirm label exists; after confirming and coming
            // back, the page shows the confirmed text and no longer offers the label.
            phone.Do(Text("LBLConfirmTheData"));

            Assert.Contains(Text("AlertComfirm"), phone.Look(300));
            phone.Answer("1");
            phone.Back();
            phone.Do(Text("LBLRegistrationData"));
            var shown = phone.Look(300);
            Assert.Contains("تم تأكيد القبول", shown);
            Assert.DoesNotContain(Text("LBLConfirmTheData"), shown);
        }

        [Fact]
        public void ApplicantFollowsTheAdmissionSteps()
        {
            var phone = Login("1087654321", "omar2025");
            phone.Do(Text("LBLStatusRequset"));
            var shown = phone.Look(300);

            // For 1087654321 the follow-up page lists the sorting stage with a waiting status.
            Assert.IsType<AdmissionFollowUp>(phone.Activity.CurrentPage);
            Assert.Contains("الفرز والمفاضلة", shown);
            Assert.Contains("قيد الانتظار", shown);
        }
    }
}
