/*
 * Wraps the student-side calls to the university web services behind one shared instance. Most
 * methods build a form-encoded body from stdID and their arguments, post it with
 * NetworkService.POST2 and pass the reply through getJSON before Json.NET deserializes it into
 * models; the finance call maps XML instead. stdID has to be set before the student-scoped calls,
 * and every assignment to it raises stdIDChanged. GetStudentInfo and GetTranscriptTerms also cache
 * their results in studentInfo and studentTerms, which Clear resets. Most failures go to
 * ExceptionHandler.ExcCatch and come back as null instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Microsoft.AppCenter.Crashes;
using CytaRex.Helpers;
using CytaRex.Models.Academic;
using CytaRex.Models.Academic.Student;
using static CytaRex.Models.Academic.Student.CalculateGpaModel;
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using Newtonsoft.Json;
using PELDADOR.Enums;
using DataSet = PELDADOR.Models.DataSet;
using NewDataSetTable = PELDADOR.Models.NewDataSetTable;

namespace CytaRex.Services.Academic.Student
{
    class StudentServ : PELDADOR.Core.Helpers.BaseHelper
    {
        /// <summary>
        /// Created once when the class initializes and handed out by sharedHelper, so every caller
        /// reads and writes the same stdID and cached results.
        /// </summary>
        private static readonly StudentServ sharedStudentHelper = new PELDADOR.Helpers.StudentServicesHelper();
        private string _stdID;

        #region delegates

        /// <summary>
        /// Receives the value just stored in stdID, which can be null when Clear runs.
        /// </summary>
        public delegate void StdIDChangedDelegate(string newStdID);

        public event StdIDChangedDelegate stdIDChanged;

        #endregion

        #region props

        /// <summary>
        /// Filled by GetTranscriptTerms, with an extra placeholder term at index 0; stays null
        /// until that call succeeds.
        /// </summary>
        public ObservableCollection<StudentTransTerm> studentTerms { get; set; }

        /// <summary>
        /// Set only by GetStudentInfo, and only when the reply deserializes to a non-null model.
        /// </summary>
        public StudentInfoModel studentInfo { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// Resets the cached student state so the next student starts clean. stdID is cleared
        /// first, so stdIDChanged(null) fires while studentInfo, studentName, StudentPhoto and
        /// studentTerms still hold the previous student's values.
        /// </summary>
        public void Clear()
        {
            try
            {
                stdID = null;
                studentInfo = null;
                studentName = null;
                StudentPhoto = null;
                studentTerms = null;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }

        public string stdID
        {
            get => _stdID;
            // The event fires on every assignment, including null and a value equal to the current
            // one, so subscribers must tolerate repeats.
            set
            {
                _stdID = value;
                if (stdIDChanged != null)
                {
                    stdIDChanged(_stdID);
                }
            }
        }

        public string studentName { get; set; }

        public string StudentPhoto { get; set; }

        //
        // summary:
        //     Get The Actual Object of StudentServ
        public static StudentServ sharedHelper()
        {
            return sharedStudentHelper;
        }

        /// <summary>
        /// Percent-encodes a value for a form body with Uri.EscapeDataString, turning null into an
        /// empty string. For example "a b&amp;c" becomes "a%20b%26c", so a stray '&amp;' or '='
        /// cannot split the body into extra fields.
        /// </summary>
        private static string FormValue(string value)
        {
            return value == null ? "" : Uri.EscapeDataString(value);
        }

        //
        // summary:
        //     Get The Student Schedule
        public async Task<RootStudentSchedule> GetStudentSchedule()
        {
            try
            {
                // stdID is concatenated without FormValue, so a null stdID sends an empty StdID
                // value.
                string Parms = "StdID=" + stdID + "&Pass=YOUR_APP_PASSWORD";
                var jsonstr = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetStudentSchedule, Parms);
                // The service signals "no data" with the literal "No Result" or an empty body;
                // both come back as null.
                if (jsonstr != null && jsonstr != "No Result" && jsonstr != "")
                {
                    jsonstr = getJSON(jsonstr);

                    var list = JsonConvert.DeserializeObject<RootStudentSchedule>(jsonstr);
                    return list;
                }

                return null;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        //
        // summary:
        //     Get Check Term For Student And Management
        public async Task<ChecktermsModel> Chkterms()
        {
            try
            {
                // Not scoped to a student, so it can run before stdID is set.
                string url = ServiceUrls.KAUterms;
                string body = "Pass=YOUR_APP_PASSWORD";
                var json = await NetworkService.sharedService().POST2(url, body);

                json = getJSON(json);

                var list1 = JsonConvert.DeserializeObject<List<ChecktermsModel>>(json);
                // Only the first element is returned. A null list gives null, and an empty list
                // throws, which the catch below turns into null.
                return list1?[0];
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        //
        // summary:
        //     Get Student Basic Information
        public async Task<StudentInfoModel> GetStudentInfo()
        {
            try
            {
                string Parms = "StdID=" + stdID + "&Pass=YOUR_APP_PASSWORD";


                var response = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetStdFullInfo, Parms);

                // The checks below run on the getJSON output, not on the raw response.
                var json = getJSON(response);
                // Test Json Response
                if (json != null && json != "" && json != "No Result")
                {
                    // Remove Table Name From Json
                    json = NetworkService.sharedService().removeTableFromJsonResponse(json);
                    var model = JsonConvert.DeserializeObject<StudentInfoModel>(json);

                    if (model == null) return null;

                    var list1 = model;
                    // The model is cached only after the null check, so a failed call leaves the
                    // previous studentInfo in place.
                    studentInfo = list1;
                    return list1;
                }

                return null;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        //
        // summary:
        //     Get Student Inbox For Current Flag
        public async Task<List<InboxModel>> GetInbox(string Flag, bool isArchive)
        {
            try
            {
                // Starts empty so that the inner catch and a "null" reply both return an empty
                // list, not null.
                var studentInbox = new List<InboxModel>();
                string Parms = "StdID=" + FormValue(stdID) + "&Pass=YOUR_APP_PASSWORD&flag=" + FormValue(Flag);
                string letterpath = "";

                try
                {
                    if (!isArchive)
                    {
                        letterpath = await NetworkService.sharedService()
                            .POST2(ServiceUrls.PELDADORGetStudentMsgs, Parms);
                    }
                    else
                    {
                        letterpath = await NetworkService.sharedService()
                            .POST2(ServiceUrls.PELDADORGetStudentArchiveMsgs, Parms);
                    }

                    // A literal "null" reply skips parsing and returns the empty list.
                    letterpath = getJSON(letterpath);

                    if (letterpath != "null")
                    {
                        // Remove Table Name From Json
                        letterpath = letterpath.Remove(0, 9);
                        // Test Json Response
                        if (letterpath != "" && letterpath != "No Result" && letterpath != "")
                        {
                            // Remove Last } From Json
                            letterpath = letterpath.Remove(letterpath.Length - 1, 1);
                            var list1 = JsonConvert.DeserializeObject<List<InboxModel>>(letterpath);
                            studentInbox = list1;
                        }
                    }

                    // Labels are applied only when the first item has no msgcount. Every item then
                    // gets the same fixed SENDER_TYPE label, chosen by the current user's userType
                    // from UserServices, with a third label for any type other than Student or
                    // Doctor.
                    if (studentInbox.Count > 0 && studentInbox[0].msgcount == null)
                    {
                        foreach (var item in studentInbox)
                        {
                            if (UserServices.sharedHelper().userType == (int)UserType.Student)
                            {
                                item.SENDER_TYPE = "الدكتور:";
                            }
                            else if (UserServices.sharedHelper().userType == (int)UserType.Doctor)
                            {
                                item.SENDER_TYPE = "الطالب:";
                            }
                            else
                            {
                                item.SENDER_TYPE = "المرسل:";
                            }
                        }
                    }

                    return studentInbox;
                }
                catch (Exception exc)
                {
                    // Inner failures are reported to App Center Crashes and return whatever
                    // studentInbox holds, while the outer catch returns null.
                    Crashes.TrackError(exc);
                    return studentInbox;
                }
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        //
        // summary:
        //     Get Student Sent Inbox For Current Flag
        public async Task<List<InboxModel>> GetSentInbox(string Flag, bool isArchive)
        {
            try
            {
                // Uses the same parsing and labelling steps as GetInbox; only the non-archive
                // endpoint differs, and archived items come from the same archive endpoint
                // GetInbox uses.
                var studentInbox = new List<InboxModel>();

                string Parms = "StdID=" + FormValue(stdID) + "&Pass=YOUR_APP_PASSWORD&flag=" + FormValue(Flag);

                string letterpath = "";

                try
                {
                    if (!isArchive)
                    {
                        letterpath = await NetworkService.sharedService()
                            .POST2(ServiceUrls.PELDADORGetSTDSentMsg, Parms);
                    }
                    else
                    {
                        letterpath = await NetworkService.sharedService()
                            .POST2(ServiceUrls.PELDADORGetStudentArchiveMsgs, Parms);
                    }

                    letterpath = getJSON(letterpath);

                    if (letterpath != "null")
                    {
                        // Remove Table Name From Json
                        letterpath = letterpath.Remove(0, 9);
                        // Test Json Response
                        if (letterpath != "" && letterpath != "No Result")
                        {
                            // Remove Last } From Json
                            letterpath = letterpath.Remove(letterpath.Length - 1, 1);
                            var list1 = JsonConvert.DeserializeObject<List<InboxModel>>(letterpath);
                            studentInbox = list1;
                        }
                    }

                    if (studentInbox.Count > 0 && studentInbox[0].msgcount == null)
                    {
                        foreach (var item in studentInbox)
                        {
                            if (UserServices.sharedHelper().userType == (int)UserType.Student)
                            {
                                item.SENDER_TYPE = "الدكتور:";
                            }
                            else if (UserServices.sharedHelper().userType == (int)UserType.Doctor)
                            {
                                item.SENDER_TYPE = "الطالب:";
                            }
                            else
                            {
                                item.SENDER_TYPE = "المرسل:";
                            }
                        }
                    }


                    return studentInbox;
                }
                catch (Exception exc)
                {
                    Crashes.TrackError(exc);
                    return studentInbox;
                }
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        //
        // summary:
        //     Archve Student Inbox Msg
        public async Task<string> StdArchvieMsg(string msgId, string msgType)
        {
            try
            {
                // Encodes msgId and msgType as one "id-type" item. For example msgId "15" and
                // msgType "2" send Msgs=15-2, and ArchiverType=S marks the archiver as a student.
                var Parms = "Msgs=" + FormValue(msgId + "-" + msgType) + "&ArchiverType=S&Pass=YOUR_APP_PASSWORD";

                var json = await NetworkService.sharedService()
                    .POST2(ServiceUrls.PELDADORArchiveMsgs, Parms);
                json = getJSON(json);

                // Strips the closing XML tag from the reply so the caller gets the remaining text.
                // A null reply throws here and the method returns null.
                if (json.Contains("</boolean>")) json = json.Replace("</boolean>", "");

                return json;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        //
        // summary:
        //     Get Info About Student Transcript Terms (Weith History GPA)
        public async Task<ObservableCollection<StudentTransTerm>> GetTranscriptTerms()
        {
            try
            {
                string Parms = "StdID=" + stdID + "&Pass=YOUR_APP_PASSWORD";

                var json = await NetworkService.sharedService()
                    .POST2(ServiceUrls.PELDADORGetStudentTranscriptGPA, Parms);

                json = getJSON(json);

                // If deserialization yields null, the method returns whatever studentTerms already
                // held, possibly from an earlier call.
                var finalResult = JsonConvert.DeserializeObject<ListOfModels>(json);

                if (finalResult != null)
                {
                    studentTerms =
                        new ObservableCollection<StudentTransTerm>(finalResult.StudentTransTerms);
                    // A term with only TERM_TEXT set goes in at index 0 as an extra choice ahead
                    // of the real terms; consumers that read term fields must expect it.
                    var AddItem = new StudentTransTerm();
                    AddItem.TERM_TEXT = "الكل";
                    studentTerms.Insert(0, AddItem);
                }

                return studentTerms;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        //
        // summary:
        //     Get Strudent Transcript
        public async Task<ObservableCollection<StudentTranscript>> GetTranscritp(string termCode)
        {
            try
            {
                string Parms = "StdID=" + FormValue(stdID) + "&Term=" + FormValue(termCode) + "&Pass=YOUR_APP_PASSWORD";

                var json = await NetworkService.sharedService()
                    .POST2(ServiceUrls.PELDADORGetStudentTranscript, Parms);

                json = getJSON(json);

                // A null result makes the next line throw, and the catch returns null.
                var finalResult = JsonConvert.DeserializeObject<StudentTranscriptObject>(json);

                return finalResult.StudentTranscript;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        //
        // summary:
        //      Get Student Full Transcript
        public async Task<Dictionary<string, List<Dictionary<string, string>>>> GetFullTranscript()
        {
            try
            {
                string Parms = "StdID=" + stdID + "&Pass=YOUR_APP_PASSWORD";

                var json = await NetworkService.sharedService()
                    .POST2(ServiceUrls.PELDADORGetFullTranscript, Parms);

                // The reply is read as a map from each top-level key to a list of rows, each row a
                // string-to-string map, so no model type is needed.
                json = getJSON(json);

                var finalResult =
                    JsonConvert
                        .DeserializeObject<Dictionary<string, List<Dictionary<string, string>>>>(
                            json);

                return finalResult;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        //
        // summary:
        //     Get GPA Calculation
        public async Task<string> GetGPACalculationSTRING(
            List<CalculateGPAInputModel> calculateGPAInput)
        {
            try
            {
                string url = ServiceUrls.KAUGPACalculator;
                // The whole input list is serialized to JSON and sent percent-encoded as the
                // single Grades field.
                var objstr = JsonConvert.SerializeObject(calculateGPAInput);
                string body = "Grades=" + FormValue(objstr) + "&Pass=YOUR_APP_PASSWORD";


                var json = await NetworkService.sharedService().POST2(url, body);
                json = getJSON(json);

                if (json != "No Result" && json != null && json != "")
                {
                    var finalResult = JsonConvert.DeserializeObject<CalculateGPAModel>(json);

                    var totGPA = finalResult.TotalGPA;
                    // A missing TotalGPA is thrown on purpose so the catch logs it and the method
                    // returns null.
                    if (totGPA == null) throw new ArgumentNullException(nameof(totGPA));

                    // Parsed and formatted with the current culture to three decimals. For example
                    // "3.45678" becomes "3.457" and "3.5" becomes "3.500" where '.' is the decimal
                    // separator.
                    return string.Format("{0:0.000}", double.Parse(totGPA));
                }

                return null;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        public async Task<ObservableCollection<NewDataSetTable>> GetFinanceTransactions()
        {
            try
            {
                string Url = ServiceUrls.PELDADORFinanceTransactions;
                // This endpoint takes AppPass rather than Pass, and no student ID is sent.
                string Body = "AppPass=YOUR_APP_PASSWORD";

                var Response = await NetworkService.sharedService().POST2(Url, Body);
                if (Response != "")
                {
                    var Result = new DataSet();
                    // The raw reply is mapped as XML with root element "DataSet", not through
                    // getJSON. Only the rows under diffgram.NewDataSet are returned, and any
                    // missing level gives null.
                    Result = (DataSet) MapXML(Response, "DataSet", typeof(DataSet));
                    if (Result?.diffgram?.NewDataSet != null)
                    {
                        return new ObservableCollection<NewDataSetTable>(Result.diffgram.NewDataSet);
                    }

                    return null;
                }

                return null;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        public async Task<ObservableCollection<StudentAttendanceReport>>
            GetStudentAttendanceSchedule()
        {
            try
            {
                // The empty collection is what comes back when the service answers "No Result".
                var model = new ObservableCollection<StudentAttendanceReport>();


                string url = ServiceUrls.PELDADORStdAttendSchedule;
                // No student ID goes in the body, so the result does not depend on stdID.
                string body = "Pass=YOUR_APP_PASSWORD";

                var json = await NetworkService.sharedService().POST2(url, body);

                var result = getJSON(json);

                if (result != "No Result")
                {
                    model = JsonConvert.DeserializeObject<ObservableCollection<StudentAttendanceReport>>(result);
                }

                return model;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        public async Task<ObservableCollection<StudentCourseAttendance>> GetStudentCourceAttendance(
            string TERM_CODE, string ITEM_CODE)
        {
            try
            {
                string url = ServiceUrls.PELDADORStdCourseAttend;
                // There is no "No Result" check here, so such a reply fails to deserialize and the
                // catch returns null.
                string body = "Pass=YOUR_APP_PASSWORD&TermCode=" + FormValue(TERM_CODE) + "&ItemCode=" + FormValue(ITEM_CODE);
                var json = await NetworkService.sharedService().POST2(url, body);
                json = getJSON(json);

                var model = new ObservableCollection<StudentCourseAttendance>();

                model = JsonConvert.DeserializeObject<ObservableCollection<StudentCourseAttendance>>(json);

                return model;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);

                return null;
            }
        }

        //
        // summary:
        //     Get All Offers
        public async Task<List<AluminOffers>> GetAllOffers()
        {
            try
            {
                string lang = "AR";
                // Uses a separate AppPass value and requests Arabic content through LNG.
                string body = "LNG=" + lang + "&AppPass=YOUR_ALUMNI_APP_PASSWORD";

                var json = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORViewOffers, body);
                json = getJSON(json);

                if (json != "No Result" && json != null && json != "")
                {
                    var finalResult = JsonConvert.DeserializeObject<List<AluminOffers>>(json);
                    // Keeps only offers whose TargetCustomersID equals 1. A null list makes
                    // FindAll throw, and the method returns null.
                    var finalResultSTD =
                        finalResult.FindAll(m => m.TargetCustomersID == 1);

                    return finalResultSTD;
                }

                return null;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);

                return null;
            }
        }

        //
        // summary:
        //     Send Reply To Inbox Message
        public Task<string> SendReplyMsg(string msgId, string msgType, string msgText, string sendMail)
        {
            // The try covers only building the body and starting the call. The task is returned
            // unawaited, so failures inside it reach the caller when it awaits the task.
            try
            {
                // SenderType=S marks the sender as a student; the service's raw reply string is
                // passed back unparsed.
                var Parms = "SenderID=" + FormValue(stdID) + "&SenderType=S&MainMsgID=" + FormValue(msgId) +
                            "&MainMsgType=" + FormValue(msgType) + "&ReplyText=" + FormValue(msgText) + "&SendEmail=" +
                            FormValue(sendMail) + "&Pass=YOUR_APP_PASSWORD";

                return NetworkService.sharedService().POST2(ServiceUrls.PELDADORMsgSendReplyMsg, Parms);
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);

                return null;
            }
        }

        //
        // summary:
        //     Send Message To Doctor
        public Task<string> SendMsg(string doctorId, string crn, string termCode, string msgText,
            string sendMail)
        {
            try
            {
                // Ties the message to a course section through Crn and TermCode, and SendEmail is
                // forwarded as given.
                var Parms = "DocID=" + FormValue(doctorId) + "&StdID=" + FormValue(stdID) + "&Crn=" + FormValue(crn) + "&TermCode=" +
                            FormValue(termCode) + "&MsgText=" + FormValue(msgText) + "&SendEmail=" + FormValue(sendMail) +
                            "&Pass=YOUR_APP_PASSWORD";

                return NetworkService.sharedService().POST2(ServiceUrls.PELDADORMsgSendStudentMsg, Parms);
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        public async Task<RootStudentSchedule> getSectionStudents(string crn, string termCode)
        {
            try
            {
                // Queries by section rather than by stdID, but deserializes into the same
                // RootStudentSchedule shape as GetStudentSchedule.
                string Parms = "Crn=" + FormValue(crn) + "&TermCode=" + FormValue(termCode) + "&Pass=YOUR_APP_PASSWORD";
                var jsonstr = await NetworkService.sharedService()
                    .POST2(ServiceUrls.PELDADORGetSectionStudents, Parms);

                jsonstr = getJSON(jsonstr);

                var list = JsonConvert.DeserializeObject<RootStudentSchedule>(jsonstr);
                return list;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
                return null;
            }
        }

        public async Task<InboxMsgsModel> GetMsgInforRply(string MsgID, string MsgType,
            string ViewerType)
        {
            // Returned by the catch, so a failure yields an empty model while a "No Result" reply
            // yields null.
            var obj = new InboxMsgsModel();

            try
            {
                var Parms = "MsgID=" + FormValue(MsgID) + "&MsgType=" + FormValue(MsgType) + "&ViewerType=" + FormValue(ViewerType) +
                            "&Pass=YOUR_APP_PASSWORD";
                var jsonstr = await NetworkService.sharedService()
                    .POST2(ServiceUrls.PELDADORGetMsgInfoJSON, Parms);

                jsonstr = getJSON(jsonstr);
                if (jsonstr != "No Result" && jsonstr != null && jsonstr != "")
                {
                    // Renames every key of the form capital letter, underscore, digits that opens
                    // an array, so any such reply block binds to Replies. For example "R_42":[
                    // becomes "Replies":[.
                    var temp = System.Text.RegularExpressions.Regex.Replace(jsonstr,
                        "\"[A-Z]_[0-9]+\":\\[", "\"Replies\":[");

                    var finalResult = JsonConvert.DeserializeObject<InboxMsgsModel>(temp);
                    obj = finalResult;

                    return obj;
                }

                return null;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);

                return obj;
            }
        }
        #endregion
    }
}
