/*
 * Tests the report wizard reached from the menu item "صندوق الترقية": a report with a photo is
 * sent and then listed under follow-up, each step shows its alert when its value is missing, and
 * follow-up lists only the user's own reports. xUnit builds a new instance for each test, so each
 * test gets a fresh PhoneDriver from the field initializer. Dispose logs the user out after every
 * test.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using CytaRex.Localization;
using CytaRex.Localization.Common;
using CytaRex.Localization.Public;
using SkiaSharp;
using Xunit;

namespace CytaRex.Tests
{
    [Collection("phone")]
    public class MarsadTests : IDisposable
    {
        PhoneDriver phone = new PhoneDriver();

        public void Dispose()
        {
            // Calls Look until the logout task completes; each Look settles the activity, which
            // gives the task the chance to move on.
            var logout = XamarinApplication.s.homeViewModel.logoutUser();
            while (!logout.IsCompleted) phone.Look();
        }

        void Marsad(string user, string password)
        {
            phone.Do(LocalMain.LBLLogin);
            phone.Do(LocalLogin.ENTUserName, user);
            phone.Do(LocalLogin.ENTPassword, password);
            phone.Do(LocalLogin.BTNSignIn);
            phone.Look(500);
            phone.Menu();
            phone.Do("صندوق الترقية");
            phone.Look(300);
        }

        /// <summary>
        /// Fills one wizard step per argument and presses Next after each. The first step is typed
        /// into the entry, the fifth into the editor, and the others are tapped as tiles, while a
        /// null skips its choice but still presses Next. It stops at the first alert; for example
        /// ("تسرب", null) types the address, presses Next, then presses Next with no branch chosen
        /// and returns the branch alert.
        /// </summary>
        string Wizard(params string[] steps)
        {
            for (int i = 0; i < steps.Length; i++)
            {
                if (i == 0) phone.Do("entry (", steps[i]);
                else if (i == 4) phone.Do("editor", steps[i]);
                else if (steps[i] != null) phone.Do(PublicTests.Tile(steps[i]));
                var shown = phone.Do("button: " + LocalMarsd.BtnNext);
                if (shown.Contains("=== ALERT")) return shown;
            }
            return phone.Look(300);
        }

        [Fact]
        public void ReportWithAResizedPhotoIsSentAndFollowedUp()
        {
            var photo = Path.Combine(Path.GetTempPath(), "marsad-photo.png");
            using (var bitmap = new SKBitmap(800, 600))
            {
                var random = new Random(1);
                // Fills the image with fully opaque pixels from a fixed seed, so the PNG is large,
                // compresses poorly and is the same on every run; the OR sets the alpha byte.
                for (int x = 0; x < 800; x++) for (int y = 0; y < 600; y++) bitmap.SetPixel(x, y, new SKColor((uint)random.Next() | 0xFF000000));
                using (var file = File.Create(photo)) bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
            }
            // A report by 5001 must exist, and the follow-up at the end checks that 1900001 does
            // not see it.
            Marsad("5001", "faisal123");
            phone.Menu();
            phone.Do("تسجيل الخروج");
            phone.Look(500);
            Marsad("1900001", "ahmad123");
            Wizard("إنارة معطلة في الممر", "السلامة", "صيانة المباني", "الإنارة", "الإنارة معطلة في الدور الثاني");
            // Console input supplies the path that the picture action reads as the chosen file.
            Console.SetIn(new StringReader(photo));
            phone.Do("button: " + LocalMarsd.LBLPict);

            // fileTitle holds the picture as Base64; decoding it gives the bytes the view model
            // would send, which must be a 400 by 400 image and smaller than the original file.
            var sent = Convert.FromBase64String(((MarsdViewModel)phone.Activity.CurrentPage.BindingContext).fileTitle);
            using (var resized = SKBitmap.Decode(sent)) Assert.Equal((400, 400), (resized.Width, resized.Height));
            Assert.True(sent.Length < new FileInfo(photo).Length);
            phone.Do("button: " + LocalMarsd.BtnSub);
            Assert.Contains(LocalMarsd.AlertRequestAdded, phone.Look(300));
            phone.Answer("1");
            // After a submit, a second report passes every step without an alert.
            Assert.DoesNotContain("=== ALERT", Wizard("إنارة معطلة في المختبر", "السلامة", "صيانة المباني", "الإنارة", "الإنارة معطلة"));
            Console.SetIn(new StringReader(photo));
            phone.Do("button: " + LocalMarsd.LBLPict);
            // The delete action clears the picture, so fileTitle goes back to null.
            phone.Do("button: " + LocalMarsd.BtnDel);
            Assert.Null(((MarsdViewModel)phone.Activity.CurrentPage.BindingContext).fileTitle);
            var mine = phone.Do("button: " + LocalMarsd.BtnFollow);
            Assert.Contains("إنارة معطلة في الممر", mine);
            Assert.DoesNotContain("تسرب مياه في مبنى 35", mine);
        }

        [Theory]
        [InlineData("AlertRequiredAddress", "")]
        [InlineData("AlertNoNumInAddress", "35")]
        [InlineData("AlertRequiredBranch", "تسرب", null)]
        [InlineData("AlertRequiredSubKPI", "تسرب", "الجودة", "نظافة المرافق", null)]
        [InlineData("AlertRequiredDescription", "تسرب", "الجودة", "نظافة المرافق", "دورات المياه", "")]
        public void EachStepNeedsItsValueBeforeTheNext(string alert, params string[] steps)
        {
            Marsad("1900001", "ahmad123");

            // The alert is named by its resource key and looked up through ResourceManager, so the
            // localized text is what the test compares.
            Assert.Contains(LocalMarsd.ResourceManager.GetString(alert), Wizard(steps));
        }

        [Theory]
        [InlineData("5001", "faisal123", "تسرب مياه في مبنى 35")]
        [InlineData("4002", "mona123", null)]
        public void FollowUpListsOnlyMyReports(string user, string password, string report)
        {
            Marsad(user, password);
            var shown = phone.Do("button: " + LocalMarsd.BtnFollow);

            // A user with no reports sees the no-results label, and 5001's report must not appear.
            Assert.Contains(report ?? LocalMarsd.LBLNoRes, shown);
            if (report == null) Assert.DoesNotContain("تسرب مياه في مبنى 35", shown);
        }
    }
}
