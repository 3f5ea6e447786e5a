/*
 * Covers the public services: news, transaction inquiry, staff directory, campus map, research
 * search, and the FAQ and question flow. The static helpers are shared with other test classes
 * through "using static". Text reads a localized string straight from a resource set, Tile builds
 * the text a tile label is matched by, and Opened captures console output while an action runs.
 * Each scenario helper starts a new PhoneDriver, walks to a screen, fills fields by their
 * localized labels and returns the driver or what it shows. Theory rows pair bad input with the
 * resource key of the alert expected, or null for "no result".
 */
using System;
using System.IO;
using System.Resources;
using CytaRex.Forms;
using CytaRex.Localization;
using CytaRex.Localization.Public;
using Xunit;

namespace CytaRex.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, which matters because Opened
    /// redirects the process-wide Console.
    /// </summary>
    [Collection("phone")]
    public class PublicTests
    {
        /// <summary>
        /// Looks up CytaRex.Localization.&lt;resource&gt; in the app assembly, so callers pass
        /// names such as "LocalMoamla" or "Public.LocalSupport"; GetString uses the current UI
        /// culture and yields null for an unknown key.
        /// </summary>
        internal static string Text(string resource, string key) =>
            new ResourceManager("CytaRex.Localization." + resource, typeof(XamarinApplication).Assembly).GetString(key);

        /// <summary>
        /// Prefixes a newline and four spaces, so a label is matched at the start of an indented
        /// line of the screen text rather than wherever the same words appear.
        /// </summary>
        internal static string Tile(string label) => "\n    " + label;

        /// <summary>
        /// Swaps Console.Out for a StringWriter only while act runs and restores it in finally, so
        /// a throwing action still leaves the console intact; the result is everything printed
        /// meanwhile.
        /// </summary>
        internal static string Opened(Action act)
        {
            var said = new StringWriter();
            var console = Console.Out;
            Console.SetOut(said);
            try { act(); }
            finally { Console.SetOut(console); }
            return said.ToString();
        }

        static PhoneDriver From(string menuItem)
        {
            var phone = new PhoneDriver();
            phone.Menu();
            phone.Do(menuItem);
            return phone;
        }

        [Fact]
        public void NewsListOpensTheNewestItem()
        {
            var phone = From(Messages.news);
            phone.Do("");

            Assert.IsType<NewsDetailsView>(phone.Activity.CurrentPage);
            Assert.Contains("الجامعة تطلق منصة الخدمات الإلكترونية الجديدة", phone.Look(300));
        }

        /// <summary>
        /// Reaches the inquiry tile from the main view, then sets type, number and Hijri year by
        /// their LocalMoamla labels before searching.
        /// </summary>
        static string Moamla(string kind, string number, string year)
        {
            var phone = new PhoneDriver();
            phone.Do(Tile(Messages.inquire));
            phone.Do(Text("LocalMoamla", "PIKTransType"), kind);
            phone.Do(Text("LocalMoamla", "ENTTransNumber"), number);
            phone.Do(Text("LocalMoamla", "ENTYHijri"), year);
            phone.Do("button: " + Messages.Search);
            return phone.Look(300);
        }

        [Fact]
        public void TransactionInquiryShowsWhereAnOutgoingTransactionIs()
        {
            var shown = Moamla("1", "877", "1448");

            Assert.Contains("قسم الرواتب", shown);
            Assert.Contains("2026-10-06", shown);
        }

        /// <summary>
        /// Rows in order: empty number, non-digit number, empty year, year 0; the last row is well
        /// formed but matches nothing, and null selects Messages1.LBLNoRes instead of a LocalMoamla
        /// key.
        /// </summary>
        [Theory]
        [InlineData("0", "", "1448", "AlertReuiredMoamelNo")]
        [InlineData("0", "15a", "1448", "AlertNumOnly")]
        [InlineData("0", "1523", "", "AlertRequiredYear")]
        [InlineData("0", "1523", "0", "AlertIncorrectYear")]
        [InlineData("1", "1523", "1448", null)]
        public void TransactionInquiryRefusesBadInputAndReportsNoResult(string kind, string number, string year, string alert)
        {
            var shown = Moamla(kind, number, year);

            // Every row, including the no-result one, is reported as an alert, so the marker is
            // checked before the specific text.
            Assert.Contains("=== ALERT", shown);
            Assert.Contains(alert == null ? Messages1.LBLNoRes : Text("LocalMoamla", alert), shown);
        }

        /// <summary>
        /// A null site skips choosing a site, which is how the missing-site row reaches its alert;
        /// name and extension are always typed, empty or not.
        /// </summary>
        static string Directory(string site, string name, string ext)
        {
            var phone = From(Messages.directory);
            if (site != null)
            {
                phone.Do(Tile(Text("LocalSearchContacts", "LBLSite")));
                phone.Do(Tile(site));
            }
            phone.Do(Text("LocalSearchContacts", "ENTName"), name);
            phone.Do(Text("LocalSearchContacts", "ENTExt"), ext);
            phone.Do("button: " + Messages.Search);
            return phone.Look(300);
        }

        [Fact]
        public void DirectoryFindsAColleagueAndMailsThem()
        {
            var phone = From(Messages.directory);
            phone.Do(Tile(Text("LocalSearchContacts", "LBLSite")));
            phone.Do(Tile("كلية الحاسبات وتقنية المعلومات"));
            phone.Do(Text("LocalSearchContacts", "ENTName"), "منى");
            phone.Do("button: " + Messages.Search);

            Assert.Contains("0126952000-67110", phone.Look(300));
            Assert.Contains("[phone] open mailto:mghamdi@university.example", Opened(() => phone.Do("mghamdi@university.example")));
        }

        [Theory]
        [InlineData(null, "", "", "AlertRequiredSite")]
        [InlineData("جميع الجهات", "", "67a", "AlertNumOnly")]
        [InlineData("عمادة شؤون الطلاب", "منى", "", null)]
        public void DirectoryNeedsASiteAndANumericExtensionAndSaysWhenNoOneMatches(string site, string name, string ext, string alert)
        {
            var shown = Directory(site, name, ext);

            // Without an expected alert the no-result label must show; otherwise both the alert
            // marker and its localized text must.
            Assert.Contains(alert == null ? Messages.LBLNoRes : "=== ALERT", shown);
            if (alert != null) Assert.Contains(Text("LocalSearchContacts", alert), shown);
        }

        [Fact]
        public void CampusMapOpensTheMapAddress()
        {
            var phone = new PhoneDriver();

            Assert.Contains("[phone] open https://www.google.com/maps/", Opened(() => phone.Do(Messages.PeldadorMap)));
        }

        /// <summary>
        /// The year goes into the field found by the text of LocalResearch.AlertRequiredYear; a
        /// null site skips the sector choice, and the research item tile is always picked before
        /// searching.
        /// </summary>
        static PhoneDriver Research(string year, string site)
        {
            var phone = From(Messages.research);
            phone.Do(LocalResearch.AlertRequiredYear, year);
            if (site != null)
            {
                phone.Do(Tile(LocalResearch.LBLSector));
                phone.Do(Tile(site));
            }
            phone.Do(Tile(LocalResearch.PIKItemResearch));
            phone.Do("button: " + LocalResearch.BTNSearch);
            return phone;
        }

        [Fact]
        public void ResearchSearchOpensAResult()
        {
            var phone = Research("1447", "كلية الحاسبات وتقنية المعلومات");

            Assert.Contains("تحسين أداء قواعد البيانات الموزعة", phone.Look(300));
            Assert.Contains("[phone] open http://www.university.example/Show_Res.aspx?Site_ID=10&lng=AR&RN=101",
                Opened(() => phone.Do("تحسين أداء قواعد البيانات الموزعة")));
        }

        /// <summary>
        /// Rows: empty year, non-numeric year, no sector; the last row is valid but matches
        /// nothing, so the no-result label is expected.
        /// </summary>
        [Theory]
        [InlineData("", "جميع الجهات", "AlertRequiredYear")]
        [InlineData("14a7", "جميع الجهات", "AlertReviewYear")]
        [InlineData("1447", null, "AlertRequiredSite")]
        [InlineData("1445", "عمادة شؤون الطلاب", null)]
        public void ResearchNeedsAYearAndASectorAndSaysWhenNothingMatches(string year, string site, string alert)
        {
            var shown = Research(year, site).Look(300);

            Assert.Contains(alert == null ? Messages.LBLNoRes : Text("Public.LocalResearch", alert), shown);
        }

        [Fact]
        public void FaqShowsADepartmentsQuestionsAndOneAnswer()
        {
            var phone = From(Messages.FAQs);
            // The department chooser is opened by its label and a department tile picked; tapping
            // a question's text then shows its answer.
            phone.Do(LocalInquires.LBLChooseDep);
            phone.Do(Tile("المركز الطبي الجامعي"));
            phone.Do("كيف أفتح ملفاً طبياً؟");

            Assert.Contains("يفتح الملف الطبي من استقبال المركز بإحضار البطاقة الجامعية.", phone.Look(300));
        }

        /// <summary>
        /// The department is fixed, which AskedQuestionIsListedUnderItsDepartment relies on when it
        /// looks the question up under that department.
        /// </summary>
        static PhoneDriver Ask(string name, string mobile, string mail, string question)
        {
            var phone = From(Messages.FAQs);
            phone.Do(Tile(LocalInquires.LBLAskMe));
            phone.Do(LocalInquires.LBLName, name);
            phone.Do(LocalInquires.LBLPhoneNo, mobile);
            phone.Do(LocalInquires.LBLEmail, mail);
            phone.Do(LocalInquires.LBLChooseDep);
            phone.Do(Tile("عمادة شؤون الطلاب"));
            phone.Do("editor", question);
            phone.Do("button: " + LocalInquires.BTNSend);
            return phone;
        }

        [Fact]
        public void AskedQuestionIsListedUnderItsDepartment()
        {
            var phone = Ask("سالم", "0551234567", "salem@uni.info", "هل تتوفر معامل مفتوحة مساء؟");
            Assert.Contains(LocalInquires.AlretQestionSent, phone.Look(300));
            // Answers the sent-question alert so navigation can continue.
            phone.Answer("1");
            phone.Do(Tile(LocalInquires.LBLFAQ));
            phone.Do(LocalInquires.LBLChooseDep);
            phone.Do(Tile("عمادة شؤون الطلاب"));

            Assert.Contains("هل تتوفر معامل مفتوحة مساء؟", phone.Look(300));
        }

        /// <summary>
        /// A mobile number that is too short gets the same AlertRequiredFields alert as an empty
        /// name.
        /// </summary>
        [Theory]
        [InlineData("", "0551234567", "salem@uni.edu.sa", "AlertRequiredFields")]
        [InlineData("سالم", "055-123", "salem@uni.edu.sa", "AlertRequiredFields")]
        [InlineData("سالم", "0551234567", "salem.uni.edu.sa", "AlertIncorrectEmail")]
        public void QuestionNeedsEveryFieldAndAValidMail(string name, string mobile, string mail, string alert)
        {
            Assert.Contains(Text("Public.LocalInquires", alert), Ask(name, mobile, mail, "سؤال").Look(300));
        }
    }
}
