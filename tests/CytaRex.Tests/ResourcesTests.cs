/*
 * Guards the generated resource wrappers against missing or renamed .resx entries. The first
 * theory sets each designer class's static Culture and reads one key by reflection; the value must
 * be non-empty, and for the "en" row it must also be printable ASCII. The second theory resolves
 * keys through TranslateExtension for sets addressed by resource id rather than by a wrapper
 * property. A row fails when its class, resource set or key cannot be found in the app assembly.
 */
using System.Globalization;
using System.Reflection;
using Xunit;

namespace CytaRex.Tests
{
    public class ResourcesTests
    {
        /// <summary>
        /// Designer-generated resource properties are internal by default, so NonPublic is needed
        /// alongside Public to find them.
        /// </summary>
        const BindingFlags Static = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Each row gives a wrapper class, one key it must carry and a culture; an empty culture
        /// string makes new CultureInfo("") the invariant culture, so the lookup reads the neutral
        /// resources.
        /// </summary>
        [Theory]
        [InlineData("CytaRex.Localization.Academic.Doctor.LocalDoctorAttendanceSchedule", "AlertNoSch", "")]
        [InlineData("CytaRex.Localization.Academic.LocalSchedule", "BTNchat", "")]
        [InlineData("CytaRex.Localization.Academic.Student.LocalAluminCard", "LBLTitle", "")]
        [InlineData("CytaRex.Localization.Academic.Student.LocalAluminOffers", "LBLoffers", "")]
        [InlineData("CytaRex.Localization.Academic.Student.LocalExamCardInfo", "LBLApri", "")]
        [InlineData("CytaRex.Localization.Academic.Student.LocalGPACalculator", "BTNCalculateGPA", "")]
        [InlineData("CytaRex.Localization.Academic.Student.LocalStudentAttendanceScheduleView", "LBLAttendReprt", "")]
        [InlineData("CytaRex.Localization.Academic.Student.LocalStudentCourseAttendanceView", "LBLAttendReprt", "")]
        [InlineData("CytaRex.Localization.Academic.Student.LocalStudentInfo", "LBLAttemptedHours", "")]
        [InlineData("CytaRex.Localization.Academic.Student.LocalTranscript", "LBLTitle", "")]
        [InlineData("CytaRex.Localization.Common.LocalAutoLogin", "LBLLoginProgress", "")]
        [InlineData("CytaRex.Localization.Common.LocalLogin", "ENTUserName", "")]
        [InlineData("CytaRex.Localization.Common.LocalMarsd", "AlertNoNumInAddress", "")]
        [InlineData("CytaRex.Localization.Common.LocalNetificationsCenterSetting", "LBLSetAlerts", "")]
        [InlineData("CytaRex.Localization.Common.LocalSettingsCenter", "LBLTitle", "")]
        [InlineData("CytaRex.Localization.Common.LocalVisitsView", "LBLDr", "")]
        [InlineData("CytaRex.Localization.Employee.ElectronicForms", "ButFollow", "")]
        [InlineData("CytaRex.Localization.Employee.LocalEFormsViewModel", "AnjezOrderNum", "")]
        [InlineData("CytaRex.Localization.Employee.LocalETransDetails", "AlertComfirmation", "")]
        [InlineData("CytaRex.Localization.Employee.LocalETransEmployeeList", "LBLAlert", "")]
        [InlineData("CytaRex.Localization.Employee.LocalEformsView", "BTNFollowUp", "")]
        [InlineData("CytaRex.Localization.Employee.LocalElectronicTransaction", "LBLETransactions", "")]
        [InlineData("CytaRex.Localization.Employee.LocalEmployeeInfo", "AlertIncorrectEmail", "")]
        [InlineData("CytaRex.Localization.Employee.LocalSalary", "AlertIncorrectEmail", "")]
        [InlineData("CytaRex.Localization.Employee.LocalVacations", "AlertComifrmation", "")]
        [InlineData("CytaRex.Localization.ErrorMessages", "GeneralError", "")]
        [InlineData("CytaRex.Localization.LocalAdmissionConfirmation", "AlertComfirm", "")]
        [InlineData("CytaRex.Localization.LocalAdmissionLogin", "BTNSend", "")]
        [InlineData("CytaRex.Localization.LocalCircularsAndDecisions", "LBLCircAndDecision", "")]
        [InlineData("CytaRex.Localization.LocalCircularsAndDecisionsViewModel", "LBLDay", "")]
        [InlineData("CytaRex.Localization.LocalETransInboxView", "LBLTrans", "")]
        [InlineData("CytaRex.Localization.LocalEtransAddNotesView", "LBLAlert", "")]
        [InlineData("CytaRex.Localization.LocalHomeViewModel", "LBLPublicService", "")]
        [InlineData("CytaRex.Localization.LocalInbox", "LBLInboxArchive", "")]
        [InlineData("CytaRex.Localization.LocalInboxDetails", "LBLDr", "")]
        [InlineData("CytaRex.Localization.LocalLoanRequestView", "LBLAlert", "")]
        [InlineData("CytaRex.Localization.LocalMarsd", "AlertNoNumInAddress", "")]
        [InlineData("CytaRex.Localization.LocalMarz", "LBLDataTitles", "")]
        [InlineData("CytaRex.Localization.LocalMoamla", "AlertIncorrectYear", "")]
        [InlineData("CytaRex.Localization.LocalPatientReservation", "AlertNoAllowedPatient", "")]
        [InlineData("CytaRex.Localization.LocalPatientSubQueueView", "LBLAhed", "")]
        [InlineData("CytaRex.Localization.LocalQless", "AlertNoPrevAppiont", "")]
        [InlineData("CytaRex.Localization.LocalQlessView", "LBLAhed", "")]
        [InlineData("CytaRex.Localization.LocalRequestNewTransactionView", "LBLAlert", "")]
        [InlineData("CytaRex.Localization.LocalSTDFinanceTransactionsView", "LBLFinanceTrans", "")]
        [InlineData("CytaRex.Localization.LocalSTDTransactionInquiryView", "LBLAlert", "")]
        [InlineData("CytaRex.Localization.LocalSearchContacts", "AlertRequiredSite", "")]
        [InlineData("CytaRex.Localization.LocalSendDocMsg", "AlertRequiredMsg", "")]
        [InlineData("CytaRex.Localization.LocalSidemenu", "LBLNoti", "")]
        [InlineData("CytaRex.Localization.LocalStudentMain", "LBLNotificationCenter", "")]
        [InlineData("CytaRex.Localization.LocalTransactionInquiry", "AlertVerifyTransactionNo", "")]
        [InlineData("CytaRex.Localization.Messages", "Accept", "")]
        [InlineData("CytaRex.Localization.Messages1", "Accept", "")]
        [InlineData("CytaRex.Localization.Messages1", "Accept", "en")]
        [InlineData("CytaRex.Localization.Public.LocalInquires", "AlertRequiredFields", "")]
        [InlineData("CytaRex.Localization.Public.LocalMain", "LBLGeneralServices", "")]
        [InlineData("CytaRex.Localization.Public.LocalResearch", "PIKItemBook", "")]
        [InlineData("CytaRex.Localization.Public.LocalSupport", "AlertRequiredEmail", "")]
        [InlineData("CytaRex.ServiceUrls", "PELDADORAddQuestion", "")]
        [InlineData("CytaRex.ServiceUrls_DEV", "PELDADORAddQuestion", "")]
        public void DesignerKeyResolvesInItsResourceSet(string className, string key, string culture)
        {
            // With throwOnError true, a misspelt or missing class fails the row with an exception
            // instead of a later null reference.
            var type = typeof(ServiceUrls).Assembly.GetType(className, true);
            // Culture is a static that outlives the test; every row sets it, so no row depends on
            // the culture left by one that ran earlier.
            type.GetProperty("Culture", Static).SetValue(null, new CultureInfo(culture));

            // The property getter asks the wrapper's ResourceManager with that Culture; a key
            // missing in a specific culture falls back to the neutral set, so null means the key
            // is absent there too.
            var value = (string)type.GetProperty(key, Static).GetValue(null);

            Assert.False(string.IsNullOrEmpty(value));
            // The pattern allows only characters from space to tilde, so any non-ASCII character
            // returned for "en" fails the row.
            if (culture == "en")
                Assert.Matches("^[ -~]+$", value);
        }

        [Theory]
        [InlineData("CytaRex.Localization.Academic.Student.LocalStudentCard", "LBLStNum")]
        [InlineData("CytaRex.Localization.LocalFinalExamsSchedule", "LBLFinalExamsSche")]
        [InlineData("CytaRex.Localization.LocalLoginLoading", "LBLLoadingData")]
        [InlineData("CytaRex.Localization.LocalPAtientSubVisitView", "LBLVisits")]
        [InlineData("CytaRex.Localization.LocalPatientSubView", "LBLTabeen")]
        public void TranslateKeyResolvesInItsResourceSet(string resourceId, string key)
        {
            // ProvideValue gets a null service provider; the row only passes if the extension
            // resolves ResourceId and Text without any XAML context.
            var value = (string)new TranslateExtension { ResourceId = resourceId, Text = key }.ProvideValue(null);

            Assert.False(string.IsNullOrEmpty(value));
        }
    }
}
