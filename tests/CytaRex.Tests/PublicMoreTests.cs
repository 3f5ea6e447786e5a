/*
 * Drives the public contact and support screens and the side-menu links through PhoneDriver. Tests
 * assert on the alert text the screen shows, or on the "[phone] open" and "[phone] dial" lines
 * that Opened captures from the console. Support and Contact rebuild each scenario from a new
 * driver via the side menu, so no test depends on the screen left by another.
 */
using CytaRex.Localization;
using CytaRex.Localization.Public;
using Xunit;
using static CytaRex.Tests.PublicTests;

namespace CytaRex.Tests
{
    [Collection("phone")]
    public class PublicMoreTests
    {
        static PhoneDriver Support()
        {
            var phone = new PhoneDriver();
            phone.Menu();
            phone.Do(Messages.Communication);
            return phone;
        }

        /// <summary>
        /// Fills name, mail and message by their localized labels, sends, and returns the screen
        /// text, where the tests look for the resulting alert.
        /// </summary>
        static string Contact(string name, string mail, string message)
        {
            var phone = Support();
            phone.Do("entry (" + LocalSupport.LBLName, name);
            phone.Do("entry (" + LocalSupport.LBLEmail, mail);
            phone.Do("editor", message);
            phone.Do("button: " + LocalSupport.BTNSend);
            return phone.Look(300);
        }

        [Fact]
        public void ContactUsMessageIsSent()
        {
            Assert.Contains(LocalSupport.AlertSent, Contact("علي حسن", "ali@example.com", "تغلق المكتبة مبكرا"));
        }

        /// <summary>
        /// Each row leaves out one required field, or gives a mail without "@"; the alert key is
        /// resolved through Text, so the expectation follows the resource rather than a fixed
        /// string.
        /// </summary>
        [Theory]
        [InlineData("", "ali@example.com", "رسالة", "AlertRequiredName")]
        [InlineData("علي", "", "رسالة", "AlertRequiredEmail")]
        [InlineData("علي", "ali@example.com", "", "AlertRequiredMessages")]
        [InlineData("علي", "ali.example.com", "رسالة", "AletNotSent")]
        public void ContactUsNeedsEveryFieldAndTheServerRefusesABadMail(string name, string mail, string message, string alert)
        {
            Assert.Contains(Text("Public.LocalSupport", alert), Contact(name, mail, message));
        }

        [Fact]
        public void SupportDialsTheUnifiedAndTheEmergencyNumbers()
        {
            var phone = Support();
            // Cancelling the unified-number prompt must neither dial nor leave the call button on
            // screen.
            phone.Do(LocalSupport.LBLUnifiedNumber);
            Assert.DoesNotContain("[phone] dial", Opened(() => phone.Do(Messages.Cancel)));
            Assert.DoesNotContain(LocalSupport.BTNCallUnifiedNumber8001169528, phone.Look());

            // The prompt is reopened and confirmed this time; the emergency entry is checked the
            // same way with its own call button.
            phone.Do(LocalSupport.LBLUnifiedNumber);
            Assert.Contains("[phone] dial tel:8005550100", Opened(() => phone.Do(LocalSupport.BTNCallUnifiedNumber8001169528)));
            phone.Do(LocalSupport.LBLUniversityEmergency);
            Assert.Contains("[phone] dial tel:0105550100", Opened(() => phone.Do(LocalSupport.BTNCallEmergency026951111)));
        }

        [Fact]
        public void SideMenuOpensFacebookAndTwitter()
        {
            var phone = new PhoneDriver();
            phone.Menu();
            Assert.Contains("[phone] open http://www.facebook.com/", Opened(() => phone.Do("button: Facebook")));
            phone.Menu();
            Assert.Contains("[phone] open https://twitter.com/", Opened(() => phone.Do("button: Twitter")));
        }

        [Fact]
        public void SideMenuOpensTheStudentRightsDocument()
        {
            var phone = new PhoneDriver();
            phone.Menu();
            // Only the shape of the link is checked: an https host followed by a PDF path under
            // /Files/.
            Assert.Matches(@"\[phone\] open https://\S+/Files/.*\.pdf", Opened(() => phone.Do(Messages.StudentRights)));
        }

        [Fact]
        public void MainViewOpensAboutTheUniversity()
        {
            Assert.Contains("[phone] open http://www.university.example/Home.aspx", Opened(() => new PhoneDriver().Do(Tile(Messages.universitySite))));
        }
    }
}
