/*
 * Student-side service calls. Each builds form parameters from the base class's stdID and PASS,
 * posts them, unwraps the reply with getJSON and deserializes it; there is no try/catch, so
 * network and parse errors reach the caller. GetStudentInfo caches the first info row in
 * studentInfo, which GetGPA reuses, and GetGPA also fills studentTerms. Some calls hand their work
 * on to EmployeeServiceHelper.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using CytaRex;
using CytaRex.Helpers;
using CytaRex.Services.Academic.Student;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PELDADOR.Models;

namespace PELDADOR.Helpers
{
    class StudentServicesHelper : StudentServ
    {
        /// <summary>
        /// The new keyword hides the base members of the same name, so code holding a StudentServ
        /// reference reads the base's values, not these.
        /// </summary>
        public new Table studentInfo { get; set; }

        public new List<StudentTransTerm> studentTerms { get; set; }

        /// <summary>
        /// Casts the base singleton; it throws unless the shared object is a StudentServicesHelper.
        /// </summary>
        public static new StudentServicesHelper sharedHelper()
        {
            return (StudentServicesHelper)StudentServ.sharedHelper();
        }

        private async Task<string> Post(string url, string parms)
        {
            // Every JSON call goes through here; a reply without the XML wrapper comes back as "No
            // Result", which then fails to deserialize in the caller.
            return getJSON(await NetworkService.sharedService().POST2(url, parms));
        }

        public new async Task<Table> GetStudentInfo()
        {
            var tables = JsonConvert.DeserializeObject<RootObject>(await Post(ServiceUrls.PELDADORGetStdFullInfo, "StdID=" + stdID + "&Pass=" + PASS)).Table;
            // An empty Table leaves studentInfo null, so the next GetGPA fetches again.
            studentInfo = tables.Count > 0 ? tables[0] : null;
            return studentInfo;
        }

        public async Task<string> GetGPA()
        {
            var json = await Post(ServiceUrls.PELDADORGetStudentTranscriptGPA, "StdID=" + stdID + "&Pass=" + PASS);
            studentTerms = JsonConvert.DeserializeObject<RootObject>(json).StudentTransTerms;
            // A row with only a fixed Arabic label is put first in the term list; the GPA lookup
            // after it fetches info only when nothing is cached.
            studentTerms.Insert(0, new StudentTransTerm { TERM_TEXT = "الكل" });
            return (studentInfo ?? await GetStudentInfo())?.GPA;
        }

        public new async Task<CytaRex.Models.ChktermsModel> Chkterms()
        {
            var json = await Post(ServiceUrls.KAUterms, "Pass=" + PASS);
            // A null JSON result gives null; an empty array makes the index throw.
            return JsonConvert.DeserializeObject<List<CytaRex.Models.ChktermsModel>>(json)?[0];
        }

        public new async Task<List<StudentSchedule>> GetStudentSchedule()
        {
            var json = await Post(ServiceUrls.PELDADORGetStudentSchedule, "StdID=" + stdID + "&Pass=" + PASS);
            return JsonConvert.DeserializeObject<RootObject>(json).studentSchedule;
        }

        public new Task<List<Table>> GetInbox(string Flag, bool isArchive)
        {
            return GetMessages(isArchive ? ServiceUrls.PELDADORGetStudentArchiveMsgs : ServiceUrls.PELDADORGetStudentMsgs, Flag);
        }

        public new Task<List<Table>> GetSentInbox(string Flag, bool isArchive)
        {
            return GetMessages(isArchive ? ServiceUrls.PELDADORGetStudentArchiveMsgs : ServiceUrls.PELDADORGetSTDSentMsg, Flag);
        }

        private async Task<List<Table>> GetMessages(string url, string Flag)
        {
            var json = await Post(url, "StdID=" + stdID + "&Pass=" + PASS + "&flag=" + Flag);
            var tables = JsonConvert.DeserializeObject<RootObject>(json).Table;
            // Rows are reshaped only when the first has no msgcount. Sent_Date is cut at its first
            // T, so YYYY-MM-DDThh:mm:ss keeps YYYY-MM-DD; a date without T makes Remove(-1) throw.
            if (tables.Count != 0 && tables[0].msgcount == null)
                foreach (var item in tables)
                {
                    item.Sent_Date = item.Sent_Date.Remove(item.Sent_Date.IndexOf('T'));
                    item.SENDER_TYPE = "الدكتور:";
                }
            return tables;
        }

        public Task<string> GetMsgInfo(string MsgID, string MsgType, string ViewerType)
        {
            // Returns the unwrapped reply text without deserializing it.
            return Post(ServiceUrls.PELDADORGetMsgInfo, "MsgID=" + MsgID + "&MsgType=" + WebUtility.UrlEncode(MsgType) + "&ViewerType=" + ViewerType + "&Pass=" + PASS);
        }

        public new async Task<CytaRex.Models.InboxMsgsModel> GetMsgInforRply(string MsgID, string MsgType, string ViewerType)
        {
            var json = await Post(ServiceUrls.PELDADORGetMsgInfoJSON, "MsgID=" + MsgID + "&MsgType=" + WebUtility.UrlEncode(MsgType) + "&ViewerType=" + ViewerType + "&Pass=" + PASS);
            // Any key made of an uppercase letter, an underscore and digits that opens an array,
            // such as "R_12":[, is renamed to "Replies" before deserializing.
            return JsonConvert.DeserializeObject<CytaRex.Models.InboxMsgsModel>(Regex.Replace(json, "\"[A-Z]_[0-9]+\":\\[", "\"Replies\":["));
        }

        public new async Task<Dictionary<string, List<StudentTranscript>>> GetFullTranscript()
        {
            var json = JObject.Parse(await Post(ServiceUrls.PELDADORGetFullTranscript, "StdID=" + stdID + "&Pass=" + PASS));
            var transcript = new Dictionary<string, List<StudentTranscript>>();
            // Each term in StudentTransTerms becomes a key by its TERM_TEXT, with courses read
            // from TermTrans_ plus TERM_CODE, so code 3 reads TermTrans_3; a missing property
            // gives an empty list, and a repeated TERM_TEXT makes Add throw.
            foreach (var term in json["StudentTransTerms"])
                transcript.Add((string)term["TERM_TEXT"], json["TermTrans_" + term["TERM_CODE"]]?.ToObject<List<StudentTranscript>>() ?? new List<StudentTranscript>());
            return transcript;
        }

        public new async Task<List<StudentTranscript>> GetTranscritp(string termCode)
        {
            var json = await Post(ServiceUrls.PELDADORGetStudentTranscript, "StdID=" + stdID + "&Term=" + WebUtility.UrlEncode(termCode) + "&Pass=" + PASS);
            return JsonConvert.DeserializeObject<RootObject>(json).studentTranscript;
        }

        public Task<string> GetGPACalculationSTRING(List<CytaRex.Models.CalculateGPAInputModel> calculateGPAInput)
        {
            // Copies TermCode, CourseCRN and CourseGrade into the nested CalculateGpaModel input
            // type and calls the overload that takes that list, so this does not call itself.
            return GetGPACalculationSTRING(calculateGPAInput.Select(c => new CytaRex.Models.Academic.Student.CalculateGpaModel.CalculateGPAInputModel { TermCode = c.TermCode, CourseCRN = c.CourseCRN, CourseGrade = c.CourseGrade }).ToList());
        }

        public new async Task<NewDataSetTable[]> GetFinanceTransactions()
        {
            // This reply is XML, not JSON, so it skips getJSON and goes to MapXML; a failed map or
            // any missing level gives null.
            var response = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORFinanceTransactions, "AppPass=" + PASS);
            return ((DataSet)MapXML(response, "DataSet", typeof(DataSet)))?.diffgram?.NewDataSet;
        }

        public new async Task<StudentAttendanceSchedule> GetStudentAttendanceSchedule()
        {
            var json = await Post(ServiceUrls.PELDADORStdAttendSchedule, "Pass=" + PASS);
            return new StudentAttendanceSchedule { Items = JsonConvert.DeserializeObject<List<StudentAttendanceScheduleItem>>(json) };
        }

        public async Task<StudentCourseAttendance> GetStudentCourseAttendance(string TERM_CODE, string ITEM_CODE)
        {
            var json = await Post(ServiceUrls.PELDADORStdCourseAttend, "Pass=" + PASS + "&TermCode=" + WebUtility.UrlEncode(TERM_CODE) + "&ItemCode=" + WebUtility.UrlEncode(ITEM_CODE));
            var attendance = new StudentCourseAttendance { Items = JsonConvert.DeserializeObject<List<StudentCourseAttendanceItem>>(json) };
            // Course comes from the first item; an empty list leaves it unset.
            if (attendance.Items.Count > 0)
                attendance.Course = attendance.Items[0].COURSE;
            return attendance;
        }

        public async Task<List<CytaRex.Models.AluminOffer>> ViewAllOffers()
        {
            var json = await Post(ServiceUrls.PELDADORViewOffers, "LNG=AR&AppPass=" + PASS);
            // Keeps only offers whose TargetCustomersID is 1; a null result stays null.
            return JsonConvert.DeserializeObject<List<CytaRex.Models.AluminOffer>>(json)?.FindAll(m => m.TargetCustomersID == 1);
        }

        public Task<List<Table>> getMarsadHistory()
        {
            // Delegates unchanged to the EmployeeServiceHelper singleton.
            return EmployeeServiceHelper.sharedHelper().getMarsadHistory();
        }

        public async Task<string[]> RequestSubsidy(string type, string reason)
        {
            var json = await Post(ServiceUrls.PELDADORSubsidyRequest, "StdID=" + stdID + "&SubsidyType=" + WebUtility.UrlEncode(type) + "&Reason=" + WebUtility.UrlEncode(reason) + "&Pass=" + PASS);
            return JsonConvert.DeserializeObject<string[]>(json);
        }

        public async Task<string[]> setloanrequest(int amount)
        {
            var json = await Post(ServiceUrls.PELDADORLoanRequest, "StdID=" + stdID + "&Amount=" + amount + "&Pass=" + PASS);
            return JsonConvert.DeserializeObject<string[]>(json);
        }

        public async Task<string[]> RequestNewTransaction(string mainRuleID, string subRuleID, string text)
        {
            var json = await Post(ServiceUrls.PELDADORStdNewTransaction, "StdID=" + stdID + "&MainRuleID=" + WebUtility.UrlEncode(mainRuleID) + "&SubRuleID=" + WebUtility.UrlEncode(subRuleID) + "&ReqText=" + WebUtility.UrlEncode(text) + "&Pass=" + PASS);
            // Split by hand rather than parsed: outer brackets are trimmed and the rest is cut at
            // commas, so ["5","ok"] gives "5" and "ok" with their quotes still on, and a comma
            // inside a value splits it.
            return json.Trim('[', ']').Split(',');
        }

        public async Task<List<Table>> GetBasicStatus()
        {
            return JsonConvert.DeserializeObject<List<Table>>(await Post(ServiceUrls.PELDADORStdTransBasicStatus, "Pass=" + PASS));
        }

        public async Task<List<Table>> GetsubStatus(string mainRuleID)
        {
            return JsonConvert.DeserializeObject<List<Table>>(await Post(ServiceUrls.PELDADORStdTransSubStatus, "MainRuleID=" + WebUtility.UrlEncode(mainRuleID) + "&Pass=" + PASS));
        }

        public async Task<List<Table>> GetSTDTransactionInquiry(string requestID)
        {
            return JsonConvert.DeserializeObject<List<Table>>(await Post(ServiceUrls.PELDADORStdTransactionInquiry, "StdID=" + stdID + "&RequestID=" + WebUtility.UrlEncode(requestID) + "&Pass=" + PASS));
        }

        public async Task<List<FinalExamSchedual>> GetFinalExamsSchedule()
        {
            return JsonConvert.DeserializeObject<List<FinalExamSchedual>>(await Post(ServiceUrls.KAUSTDFinalExamSchedule, "StdID=" + stdID + "&Pass=" + PASS));
        }

        public async Task<List<ExamCodeInfo>> GetExamCardInfo(string crn, string examCode)
        {
            return JsonConvert.DeserializeObject<List<ExamCodeInfo>>(await Post(ServiceUrls.PELDADORGetExamCardInfo, "StdID=" + stdID + "&Crn=" + WebUtility.UrlEncode(crn) + "&ExamCode=" + WebUtility.UrlEncode(examCode) + "&Pass=" + PASS));
        }
    }
}
