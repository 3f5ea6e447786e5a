/*
 * Wraps form-encoded POST calls to a remote web service for staff users: teaching schedules, inbox
 * messages, personal and work details, circulars and decisions, electronic transactions, and
 * salary and permission requests. Every request goes through NetworkService.sharedService().POST2.
 * Its body is built from FormValue-escaped name=value pairs plus the PASS constant. Most replies
 * arrive wrapped in an XML string element, which getJSON or a cut at the first '[' strips before
 * Newtonsoft.Json reads the rest. One shared instance, reached through sharedHelper, keeps the
 * schedule and inbox lists, and later calls return these instead of refetching until Clear nulls
 * them. The identity fields are stored in EmployeeServiceHelper's shared helper rather than here.
 * Failures are logged through ExceptionHandler.ExcCatch and turned into null or false, except in
 * the two permission-form methods, which let exceptions reach the caller.
 */
using CytaRex.Helpers;
using CytaRex.Models.Academic.Doctor;
using CytaRex.Models.Academic.Student;
using CytaRex.Models.Common;
using CytaRex.Models.Employee;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using Newtonsoft.Json;
using PELDADOR.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace CytaRex.Services.Employee
{
    class EmployeeServ
    {
        /// <summary>
        /// The single instance handed out by sharedHelper, so the cached lists below are shared by
        /// every caller in the process.
        /// </summary>
        private static readonly EmployeeServ sharedEmployeeHelper = new EmployeeServ();
        /// <summary>
        /// Sent as the Pass field in nearly every request body; it is appended as is, without
        /// FormValue escaping.
        /// </summary>
        public const string PASS = "<SERVICE_PASSWORD>";
        /// <summary>
        /// Backing value for employeeID, read from and written to EmployeeServiceHelper's shared
        /// helper rather than this object, so clearing or setting it here changes what that helper
        /// reports.
        /// </summary>
        private string _employeeID { get => EmployeeServiceHelper.sharedHelper().employeeID; set => EmployeeServiceHelper.sharedHelper().employeeID = value; }
        /// <summary>
        /// Also stored on EmployeeServiceHelper's shared helper, not on this instance.
        /// </summary>
        public string employeeName { get => EmployeeServiceHelper.sharedHelper().employeeName; set => EmployeeServiceHelper.sharedHelper().employeeName = value; }
        /// <summary>
        /// Cache for GetDoctorSchedule: once non-null it is returned without a network call until
        /// Clear sets it back to null.
        /// </summary>
        public List<DoctorSchedule> doctorSchedule { get; set; }
        /// <summary>
        /// When non-null, GetInbox returns this list directly without checking its Flag or
        /// isArchive arguments.
        /// </summary>
        public List<InboxModel> doctorInbox { get; set; }
        public List<CircularsModel> circularss { get; set; }
        public List<DecisionsModel> decisionss { get; set; }
        /// <summary>
        /// Resets the identity fields and the schedule and inbox caches, so the next
        /// GetDoctorSchedule or GetInbox call fetches from the service again.
        /// </summary>
        public void Clear()
        {
            try
            {
                // Goes through the employeeID setter, which clears the value held by
                // EmployeeServiceHelper's shared helper.
                employeeID = null;
                employeeName = null;
                doctorInbox = null;
                doctorSchedule = null;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        /// <summary>
        /// Lists of MarsadServicesModel that this class only stores; no method here reads or fills
        /// them.
        /// </summary>
        public List<MarsadServicesModel> MarsadMainKPI { get; set; }
        public List<MarsadServicesModel> MarsadBranches { get; set; }
        /// <summary>
        /// Identity sent as DocID, StdID or SenderID by the request methods below.
        /// </summary>
        public string employeeID
        {
            get
            {
                try
                {
                    // Falls back to the student helper's stdID when no employee ID has been
                    // stored, so a student session still has an ID to send, for example in
                    // GetInboxCounter.
                    if (_employeeID != null)
                        return _employeeID;
                    else
                        return StudentServ.sharedHelper().stdID;
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                    return null;
                }
            }
            set
            {
                _employeeID = value;
            }
        }
        /// <summary>
        /// Returns the one shared instance; all state kept here is therefore global to the app.
        /// </summary>
        public static EmployeeServ sharedHelper()
        {
            return sharedEmployeeHelper;
        }
        /// <summary>
        /// Fetches the students of one course section, identified by its Crn and term code, and
        /// returns the whole ListOfModels wrapper. It returns null if the request or the JSON parse
        /// fails.
        /// </summary>
        public async Task<ListOfModels> getSectionStudents(string crn, string termCode)
        {
            try
            {
                string parameters = "Crn=" + FormValue(crn) + "&TermCode=" + FormValue(termCode) + "&Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetSectionStudents, parameters);
                res = getJSON(res);
                var users = JsonConvert.DeserializeObject<ListOfModels>(res);
                return users;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Form-encodes one field value: null becomes an empty string, and anything else is
        /// percent-escaped. For example, "a b&amp;c" becomes "a%20b%26c", so user text cannot add
        /// extra fields to the body.
        /// </summary>
        private static string FormValue(string value)
        {
            return value == null ? "" : Uri.EscapeDataString(value);
        }
        /// <summary>
        /// Extracts the text payload of a web-service reply. It splits on the namespace attribute's
        /// closing quote and bracket, drops any "&lt;/anyType&gt;" marker, and keeps what lies
        /// before the first "&lt;/string&gt;". For example, a reply ending in
        /// tempuri.org/"&gt;{"Table":[...]}&lt;/string&gt; yields {"Table":[...]}.
        /// </summary>
        private string getJSON(string response)
        {
            try
            {
                var xmlStart = "\"http://tempuri.org/\">";
                var xmlhead = response.Split(new string[] { xmlStart }, StringSplitOptions.None);
                string xmlEnd = "</string>";
                // Only a reply that contains the namespace marker exactly once is unwrapped; zero
                // or several occurrences give an empty string, and callers read that as no data.
                if (xmlhead.Length == 2)
                {
                    var response2 = xmlhead[1];
                    string xmlEnd2 = "</anyType>";
                    if (response2.Contains(xmlEnd2))
                        response2 = response2.Replace(xmlEnd2, "");
                    var tablehead = response2.Split(new string[] { xmlEnd }, StringSplitOptions.None);
                    return tablehead[0];
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                // Reached, for example, when the response is null, since Split on null throws;
                // callers then see a null result.
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Returns the cached schedule if there is one. Otherwise it requests the schedule for the
        /// current employeeID and caches the parsed list before returning it.
        /// </summary>
        public async Task<List<DoctorSchedule>> GetDoctorSchedule()
        {
            try
            {
                if (doctorSchedule != null)
                {
                    return doctorSchedule;
                }
                else
                {
                    string parameters = "DocID=" + employeeID + "&Pass=" + PASS;
                    var res = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORDoctorSchedule, parameters);
                    res = getJSON(res);

                    // A reply without the text "DoctorSchedule" is treated as having no schedule;
                    // it returns null and the cache stays empty, so the next call asks the service
                    // again.
                    if (res.Contains("DoctorSchedule"))
                    {
                        var list = JsonConvert.DeserializeObject<ListOfModels>(res).doctorSchedule;
                        doctorSchedule = list;
                        return list;
                    }
                    else
                        return null;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Loads the inbox, choosing the endpoint from the signed-in user's type. Doctors use the
        /// live or archive message list depending on isArchive, and employees and company employees
        /// use the employee message list. Flag is passed through as the flag field.
        /// </summary>
        public async Task<List<InboxModel>> GetInbox(string Flag, Boolean isArchive)
        {
            try
            {
                string ServiceURL = "";
                if (doctorInbox != null)
                {
                    return doctorInbox;
                }
                else
                {
                    var parameters = "DocID=" + employeeID + "&Pass=" + PASS + "&flag=" + FormValue(Flag);
                    // For any user type not listed here, ServiceURL stays the empty string set
                    // above and is still passed to POST2.
                    if (UserServices.sharedHelper().userType == (int)UserType.Doctor)
                    {
                        if (!isArchive)
                            ServiceURL = ServiceUrls.PELDADORGetDoctorMessages;
                        else
                            ServiceURL = ServiceUrls.PELDADORGetDoctorArchiveMessages;
                    }
                    else if (UserServices.sharedHelper().userType == (int)UserType.Employee || UserServices.sharedHelper().userType == (int)UserType.CompanyEmployee)
                    {
                        ServiceURL = ServiceUrls.PELDADORGetEmpMsgs;
                    }
                    var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                    res = getJSON(res);
                    // Only a reply that mentions "Table" is parsed; anything else returns null.
                    if (res.Contains("Table"))
                    {
                        var list = JsonConvert.DeserializeObject<List<InboxModel>>(res);

                        doctorInbox = doctorInbox;
                        // Sender labels are set only when the list is non-empty and its first
                        // entry has no msgcount. The label is one fixed Arabic string for
                        // students, another for doctors, and a third for every other user type.
                        if (list.Count != 0 && list[0].msgcount == null)
                        {
                            foreach (InboxModel item in list)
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
                        return list;
                    }
                    else
                        return null;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the raw reply text for the current user's message list after unwrapping, for the
        /// caller to read a count from. Unlike GetInbox, it never uses the cache.
        /// </summary>
        public async Task<string> GetInboxCounter()
        {
            try
            {
                string ServiceURL = "";
                // Default body for doctors and employees; students get the same ID under StdID
                // instead of DocID.
                var parameters = "DocID=" + employeeID + "&Pass=" + PASS + "&flag=";
                if (UserServices.sharedHelper().userType == (int)UserType.Student) //gets student msgs
                {
                    parameters = "StdID=" + employeeID + "&Pass=" + PASS + "&flag=";
                    ServiceURL = ServiceUrls.PELDADORGetStudentMsgs;
                }
                else if (UserServices.sharedHelper().userType == (int)UserType.Doctor)
                {
                    ServiceURL = ServiceUrls.PELDADORGetDoctorMessages;
                }
                else if (UserServices.sharedHelper().userType == (int)UserType.Employee || UserServices.sharedHelper().userType == (int)UserType.CompanyEmployee)
                {
                    ServiceURL = ServiceUrls.PELDADORGetEmpMsgs;
                }
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                res = getJSON(res);
                // The unwrapped text is passed through NetworkService's
                // removeTableFromJsonResponse before being returned as a string.
                res = NetworkService.sharedService().removeTableFromJsonResponse(res);
                return res;

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Requests the current user's electronic transactions with only the Pass field, then
        /// deserializes the unwrapped reply directly as a JSON array.
        /// </summary>
        public async Task<List<ElectronicTransactionsModel>> GetUserETrans()
        {
            List<ElectronicTransactionsModel> localList = new List<ElectronicTransactionsModel>();
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORGetUserETrans;
                parameters = "Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                res = getJSON(res);
                List<ElectronicTransactionsModel> list = JsonConvert.DeserializeObject<List<ElectronicTransactionsModel>>(res);
                return list;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Fetches the employee's personal details. It returns an empty list when the reply has no
        /// usable data and null when parsing throws.
        /// </summary>
        public async Task<List<EmployeeInfoModel>> GetPersonalInfo()
        {
            try
            {
                List<EmployeeInfoModel> model = new List<EmployeeInfoModel>();
                string parameters = "Pass=" + PASS;
                string ServiceURL = ServiceUrls.PELDADORGetEmployeePersonalInfo;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                var stringRemoveScemas = getJSON(res);
                if (res == null)
                    return model;
                // The non-short-circuit & evaluates both comparisons; either way the block runs
                // only when the unwrapped text is neither the literal "null" nor empty.
                if (stringRemoveScemas != "null" & stringRemoveScemas != "")
                {
                    // Together with the next line this turns {"Table":[...]} into [...]: the first
                    // 9 characters are {"Table": and the last is the closing brace.
                    stringRemoveScemas = stringRemoveScemas.Remove(0, 9); //Remove table
                    stringRemoveScemas = stringRemoveScemas.Remove(stringRemoveScemas.Length - 1, 1);//Remove table
                    model = JsonConvert.DeserializeObject<List<EmployeeInfoModel>>(stringRemoveScemas);
                    return model;
                }
                return model;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Same flow as GetPersonalInfo against the work-info endpoint, with the null check done
        /// before unwrapping.
        /// </summary>
        public async Task<List<EmployeeInfoModel>> GetWorkInfo()
        {
            try
            {
                List<EmployeeInfoModel> model = new List<EmployeeInfoModel>();
                string parameters = "Pass=" + PASS;
                string ServiceURL = ServiceUrls.PELDADORGetEmployeeWorkInfo;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                if (res == null)
                    return model;
                var stringRemoveScemas = getJSON(res);
                // Skips parsing for the literal text "null" or an empty payload and returns the
                // empty list created above.
                if (stringRemoveScemas != "null" & stringRemoveScemas != "")
                {
                    // Strips the 9-character {"Table": prefix and, on the next line, the final
                    // brace, leaving a bare JSON array.
                    stringRemoveScemas = stringRemoveScemas.Remove(0, 9); //Remove table
                    stringRemoveScemas = stringRemoveScemas.Remove(stringRemoveScemas.Length - 1, 1);//Remove table
                    model = JsonConvert.DeserializeObject<List<EmployeeInfoModel>>(stringRemoveScemas);
                    return model;
                }
                return model;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Submits edited address and contact fields. Success is judged by the raw, still-wrapped
        /// reply containing "true" anywhere; a null reply throws inside the try and yields false.
        /// </summary>
        public async Task<Boolean> EditPersonalInfo(string city, string neighborhood, string street, string phoneNO, string mobileNo, string altEmail)
        {
            try
            {
                string parameters = "City=" + FormValue(city) + "&Neighborhood=" + FormValue(neighborhood) + "&Street=" + FormValue(street) + "&PhoneNO=" + FormValue(phoneNO) + "&MobileNo=" + FormValue(mobileNo) + "&AltEmail=" + FormValue(altEmail) + "&Pass=" + PASS;
                string ServiceURL = ServiceUrls.PELDADORGetEmployeePersonalInfoEdit;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                return res.Contains("true");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }
        }
        /// <summary>
        /// Submits an edited work phone and email, judged the same way as EditPersonalInfo.
        /// </summary>
        public async Task<Boolean> EditWordInfo(string phone, string email)
        {
            try
            {
                string parameters = "WorkPhone=" + FormValue(phone) + "&Email=" + FormValue(email) + "&Pass=" + PASS;
                string ServiceURL = ServiceUrls.PELDADORGetEmployeeWorkInfoEdit;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                return res.Contains("true");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }
        }
        /// <summary>
        /// Downloads an attachment for a circular or decision and returns the text content of the
        /// base64Binary element that MapXML reads from the reply. It returns null when the request
        /// or the XML read fails.
        /// </summary>
        public async Task<string> DownloadCircularsAndDecisionsAttachment(string Serial, string tamemGararType)
        {
            try
            {
                string ServiceURL = ServiceUrls.KAUdownloadTamemGararFile;
                string parameters = "Serial=" + FormValue(Serial) + "&tamemGararType=" + FormValue(tamemGararType);
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                // When the reply holds a '[', everything before the first one is cut off and
                // "</string>" is removed before MapXML reads what is left.
                if (res.Contains("["))
                {
                    res = res.Substring(res.IndexOf("["));
                    res = res.Replace("</string>", "");
                }
                res = (string)MapXML(res, "base64Binary", typeof(string));
                return res;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }

        /// <summary>
        /// Fetches decisions by sending tamemGararType=2; GetCirculars is the same flow with type
        /// 1. It returns null for an error reply, an empty reply, an empty list or a first entry
        /// without g_Serial.
        /// </summary>
        public async Task<List<DecisionsModel>> GetDescisions(string date)
        {
            try
            {
                string parameters = "tamemGararType=2";
                string res = "";
                string ServiceURL = ServiceUrls.PELDADORGetDecisionsAndCirculations;
                string ServiceURLwithDate = ServiceUrls.PELDADORGetDecisionsAndCirculationsForDate;
                if (date == null)
                {
                    res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                }
                else
                {
                    // The date text is placed unescaped in front of the type field, so the caller
                    // must pass it already in name=value form.
                    parameters = date + "&" + parameters;
                    res = await NetworkService.sharedService().POST2(ServiceURLwithDate, parameters);
                }

                // A reply containing "msgBody" is taken as a service message rather than data and
                // yields null.
                if (res.Contains("msgBody"))
                {
                    return null;
                }

                // A bare array is wrapped so that the fixed 9-character trim below works for both
                // reply shapes. For example, [{"g_Serial":"5"}] becomes
                // {"Table":[{"g_Serial":"5"}]}. Every "[{" and "}]" is rewritten, not just the
                // outer pair.
                if (!res.Contains("Table"))
                {
                    res = res.Replace("[{", "{\"Table\":[{");
                    res = res.Replace("}]", "}]}");
                }

                res = getJSON(res);
                if (res == "" || res == "[]")
                {
                    return null;
                }

                // Strips {"Table": and, on the next line, the closing brace, leaving the JSON
                // array.
                res = res.Remove(0, 9);
                res = res.Remove(res.Length - 1, 1);

                var listd = JsonConvert.DeserializeObject<List<DecisionsModel>>(res);
                decisionss = decisionss;
                if (listd == null)
                {
                    return null;
                }
                else if (listd.Count == 0 || listd[0].g_Serial == null)
                {
                    return null;
                }
                else
                {
                    return listd;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }

        /// <summary>
        /// Counterpart of GetDescisions for circulars, using tamemGararType=1 and testing t_Serial
        /// on the first entry.
        /// </summary>
        public async Task<List<CircularsModel>> GetCirculars(string date)
        {
            try
            {
                string parameters = "tamemGararType=1";
                string res = "";
                string ServiceURL = ServiceUrls.PELDADORGetDecisionsAndCirculations;
                string ServiceURLwithDate = ServiceUrls.PELDADORGetDecisionsAndCirculationsForDate;
                if (date == null)
                {
                    res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                }
                else
                {
                    // As in GetDescisions, the date is inserted verbatim before the type field.
                    parameters = date + "&" + parameters;
                    res = await NetworkService.sharedService().POST2(ServiceURLwithDate, parameters);
                }
                if (res.Contains("msgBody"))
                {
                    return null;
                }


                // Wraps a bare array in a Table object so the shared trimming below applies; every
                // matching bracket pair is rewritten.
                if (!res.Contains("Table"))
                {
                    res = res.Replace("[{", "{\"Table\":[{");
                    res = res.Replace("}]", "}]}");
                }

                res = getJSON(res);
                if (res == "" || res == "[]")
                {
                    return null;
                }

                // Removes the 9-character {"Table": prefix and then the trailing brace.
                res = res.Remove(0, 9);
                res = res.Remove(res.Length - 1, 1);

                var listd = JsonConvert.DeserializeObject<List<CircularsModel>>(res);
                circularss = circularss;
                if (listd == null)
                {
                    return null;
                }
                else if (listd.Count == 0 || listd[0].t_Serial == null)
                {
                    return null;
                }
                else
                {
                    return listd;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Lists outgoing electronic transactions. A reply without "Table" returns null, and one
        /// with it is trimmed from {"Table":[...]} to [...] before parsing.
        /// </summary>
        public async Task<List<ElectronicTransactionsModel>> GetTransactionOut()
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORGetTransactionOut;
                parameters = "Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                res = getJSON(res);
                if (res.Contains("Table"))
                {
                    res = res.Remove(0, 9);
                    res = res.Remove(res.Length - 1, 1);
                    return JsonConvert.DeserializeObject<List<ElectronicTransactionsModel>>(res);

                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Lists incoming electronic transactions using the same unwrapping and trimming as
        /// GetTransactionOut.
        /// </summary>
        public async Task<List<ElectronicTransactionsModel>> GetTransactionIn()
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORGetTransactionIn;
                parameters = "Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                res = getJSON(res);
                if (res.Contains("Table"))
                {
                    res = res.Remove(0, 9);
                    res = res.Remove(res.Length - 1, 1);
                    return JsonConvert.DeserializeObject<List<ElectronicTransactionsModel>>(res);

                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Sends a doctor's message to one student in a section. DocID comes from UserServices'
        /// userID rather than the doctorId argument. The POST2 task is returned without awaiting,
        /// so failures inside that task reach the caller rather than this catch.
        /// </summary>
        public Task<string> SendMsgToStudent(string doctorId, string studentId, string crn, string termCode, string msgText, string sendMail)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORMsgSendDoctorStdMsg;
                parameters = "DocID=" + UserServices.sharedHelper().userID + "&StdID=" + FormValue(studentId) + "&Crn=" + FormValue(crn) + "&TermCode=" + FormValue(termCode) + "&MsgText=" + FormValue(msgText) + "&SendEmail=" + FormValue(sendMail) + "&Pass=" + PASS;
                return NetworkService.sharedService().POST2(ServiceURL, parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Sends a reply to an existing message with SenderType fixed to D and SenderID taken from
        /// employeeID. As with the other send methods, only errors thrown before the task is
        /// returned are caught here.
        /// </summary>
        public Task<string> SendReplyMsg(string msgId, string msgType, string msgText, string sendMail)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORMsgSendReplyMsg;
                parameters = "SenderID=" + employeeID + "&SenderType=D" + "&MainMsgID=" + FormValue(msgId) + "&MainMsgType=" + FormValue(msgType) + "&ReplyText=" + FormValue(msgText) + "&SendEmail=" + FormValue(sendMail) + "&Pass=" + PASS;
                return NetworkService.sharedService().POST2(ServiceURL, parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Sends a doctor's message to a whole section identified by Crn and TermCode, taking DocID
        /// from UserServices' userID.
        /// </summary>
        public Task<string> SendMsg(string doctorId, string crn, string termCode, string msgText, string sendMail)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORMsgSendDoctorMsg;
                parameters = "DocID=" + UserServices.sharedHelper().userID + "&Crn=" + FormValue(crn) + "&TermCode=" + FormValue(termCode) + "&MsgText=" + FormValue(msgText) + "&SendEmail=" + FormValue(sendMail) + "&Pass=" + PASS;
                return NetworkService.sharedService().POST2(ServiceURL, parameters);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Success means the response, once unwrapped from the XML envelope, contains the character "1".
        /// </summary>
        public async Task<Boolean> SubmitSalary(string email, string toWhom)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORSubmitSalaryRequest;
                parameters = "Email=" + FormValue(email) + "&ToWhom=" + FormValue(toWhom) + "&Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                // A null reply makes getJSON return null, so Contains throws here and the catch
                // returns false.
                return getJSON(res).Contains("1");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }
        }
        /// <summary>
        /// Loads one transaction's details and tidies the first result. It collapses whitespace
        /// runs in the subject, owner department and sender name, so "  Budget \n request " becomes
        /// "Budget request". It also stamps each item with the TABLENAME used, then fetches its
        /// comment with a second request.
        /// </summary>
        public async Task<ElectronicTransactionsModel> GetETransDetails(string DEPT_CODE, string U_YEAR, string U_NO, string TRANS_NO, string TABLENAME)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORGetETransDetails;
                parameters = "DEPT_CODE=" + FormValue(DEPT_CODE) + "&U_YEAR=" + FormValue(U_YEAR) + "&U_NO=" + FormValue(U_NO) + "&TRANS_NO=" + FormValue(TRANS_NO) + "&TABLENAME=" + FormValue(TABLENAME) + "&Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                res = getJSON(res);
                var list = JsonConvert.DeserializeObject<List<ElectronicTransactionsModel>>(res);
                foreach (ElectronicTransactionsModel item in list)
                {
                    item.U_SUBJ = Regex.Replace(item.U_SUBJ, @"\s+", " ").Trim();
                    item.OWNER_DEPT = Regex.Replace(item.OWNER_DEPT, @"\s+", " ").Trim();
                    item.SENDERNAME = Regex.Replace(item.SENDERNAME, @"\s+", " ").Trim();
                    item.TABLENAME = TABLENAME;
                }
                // An empty result gives a blank model and skips the comment request.
                if(list.Count == 0)
                {
                    return new ElectronicTransactionsModel();
                }
                ElectronicTransactionsModel listBase = list[0];
                // The comment lookup uses the first item's year, number and transaction number,
                // together with the caller's TABLENAME.
                string comment = await GetETransComment(list[0].U_YEAR, list[0].U_NO, list[0].TRANS_NO, TABLENAME);

                // listBase and list[0] are the same object, so the comment appears on the returned
                // item.
                listBase.COMMENT = comment;
                return list[0];
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Returns LINE1 of the first comment row, an empty string when there are none, or null
        /// when the request or parse fails.
        /// </summary>
        private async Task<string> GetETransComment(string U_YEAR, string U_NO, string TRANS_NO, string TABLENAME)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORGetETransComment;
                parameters = "U_YEAR=" + FormValue(U_YEAR) + "&U_NO=" + FormValue(U_NO) + "&TRANS_NO=" + FormValue(TRANS_NO) + "&TABLENAME=" + FormValue(TABLENAME) + "&Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                // Cuts the reply at the first '[' and drops "</string>" so that only the JSON
                // array remains for the deserializer.
                if (res.Contains("["))
                {
                    res = res.Substring(res.IndexOf("["));
                    res = res.Replace("</string>", "");
                }
                var list = JsonConvert.DeserializeObject<List<ETransComment>>(res);
                if (list.Count == 0)
                {
                    return "";
                }
                return list[0].LINE1;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Lists the attachment records of one transaction after cutting the reply down to its JSON
        /// array.
        /// </summary>
        public async Task<List<ETransFile>> GetETransAttachments(string DEPT_CODE1, string U_YEAR, string U_NO, string TRANS_NO, string TABLENAME)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORGetETransAttachments;
                parameters = "DEPT_CODE1=" + FormValue(DEPT_CODE1) + "&U_YEAR=" + FormValue(U_YEAR) + "&U_NO=" + FormValue(U_NO) + "&TRANS_NO=" + FormValue(TRANS_NO) + "&TABLENAME=" + FormValue(TABLENAME) + "&Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                if (res.Contains("["))
                {
                    res = res.Substring(res.IndexOf("["));
                    res = res.Replace("</string>", "");
                }
                var list = JsonConvert.DeserializeObject<List<ETransFile>>(res);
                return list;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Fetches the list of procedures the user can pick from, sending only Pass.
        /// </summary>
        public async Task<List<ETransProcedure>> GetETransProcedures()
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORGetETransProcedures;
                parameters = "Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                if (res.Contains("["))
                {
                    res = res.Substring(res.IndexOf("["));
                    res = res.Replace("</string>", "");
                }
                var list = JsonConvert.DeserializeObject<List<ETransProcedure>>(res);
                return list;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Lists employees for the given department and section codes, parsed from the JSON array
        /// in the reply.
        /// </summary>
        public async Task<List<ETransEmployee>> GetETransEmployees(string DEPT_CODE1, string SECT_CODE1)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORGetETransEmployees;
                parameters = "DEPT_CODE1=" + FormValue(DEPT_CODE1) + "&SECT_CODE1=" + FormValue(SECT_CODE1) + "&Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                if (res.Contains("["))
                {
                    res = res.Substring(res.IndexOf("["));
                    res = res.Replace("</string>", "");
                }
                var list = JsonConvert.DeserializeObject<List<ETransEmployee>>(res);
                return list;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Lists managers for one department code.
        /// </summary>
        public async Task<List<ETransManager>> GetETransManagers(string DEPT_CODE1)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORGetETransManagers;
                parameters = "DEPT_CODE1=" + FormValue(DEPT_CODE1) + "&Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                if (res.Contains("["))
                {
                    res = res.Substring(res.IndexOf("["));
                    res = res.Replace("</string>", "");
                }
                var list = JsonConvert.DeserializeObject<List<ETransManager>>(res);
                return list;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Lists managers and colleagues for one department code, from a differently named endpoint
        /// but with the same unwrapping as the other lookups.
        /// </summary>
        public async Task<List<Mangers_AllEmployee>> GetManagers_Collegues(string DEPT_CODE1)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.KAUETrans_GetManagersCollegues;
                parameters = "DEPT_CODE1=" + FormValue(DEPT_CODE1) + "&Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                if (res.Contains("["))
                {
                    res = res.Substring(res.IndexOf("["));
                    res = res.Replace("</string>", "");
                }
                var list = JsonConvert.DeserializeObject<List<Mangers_AllEmployee>>(res);
                return list;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Returns the text of the string element in the reply, read through MapXML, or null if
        /// reading fails.
        /// </summary>
        public async Task<string> CheckETransManagers(string DEPT_CODE1)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORCheckETransManagers;
                parameters = "DEPT_CODE1=" + FormValue(DEPT_CODE1) + "&Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                if (res.Contains("["))
                {
                    res = res.Substring(res.IndexOf("["));
                    res = res.Replace("</string>", "");
                }
                return (string)this.MapXML(res, "string", typeof(string));
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Downloads one transaction attachment and returns the text of the base64Binary element.
        /// The three arguments are trimmed before escaping, so a null argument throws and the
        /// method returns null.
        /// </summary>
        public async Task<string> DownloadETransAttFile(string ATTCH_ID, string ATTCH_VERSION, string ATTCH_KND)
        {
            try
            {
                //Note:In Moamla ServiceUrls.PELDADORDownloadMoamlaFile is same in Attachments for ETrans
                string ServiceURL = ServiceUrls.PELDADORDownloadMoamlaFile;
                string parameters = "ATTCH_ID=" + FormValue(ATTCH_ID.Trim()) + "&ATTCH_VERSION=" + FormValue(ATTCH_VERSION.Trim()) + "&ATTCH_KND=" + FormValue(ATTCH_KND.Trim());           
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                if (res.Contains("["))
                {
                    res = res.Substring(res.IndexOf("["));
                    res = res.Replace("</string>", "");
                }
                res = (string)this.MapXML(res, "base64Binary", typeof(string));
                return res;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Marks a transaction as seen and returns the first result row, a blank result for an
        /// empty list, or null on failure.
        /// </summary>
        public async Task<ETransActionResult> DoETransKnown(string U_NO, string TRANS_NO, string U_YEAR, string TABLENAME)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORDoETransKnown;
                parameters = "U_NO=" + FormValue(U_NO) + "&TRANS_NO=" + FormValue(TRANS_NO) + "&U_YEAR=" + FormValue(U_YEAR) + "&TABLENAME=" + FormValue(TABLENAME) + "&Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                // Turns a plain two-value array into an object. For example, ["1","done"] becomes
                // [{"ResultID":"1","ResultMessage":"done"}]. Because every comma and every ']' is
                // rewritten, the shape holds only for a two-element array whose texts contain
                // neither.
                if (res.Contains("["))
                {
                    res = res.Substring(res.IndexOf("["));
                    res = res.Replace("</string>", "");
                    res = res.Replace("[\"", "[{\"ResultID\":\"");
                    res = res.Replace(",", ",\"ResultMessage\":");
                    res = res.Replace("]", "}]");
                }
                var list = JsonConvert.DeserializeObject<List<ETransActionResult>>(res);
                if(list.Count == 0)
                {
                    return new ETransActionResult();
                }
                else
                {
                    return list[0];
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Replies to a transaction with a procedure, department and notes, parsing the result the
        /// same way as DoETransKnown.
        /// </summary>
        public async Task<ETransActionResult> DoETransReply(string U_NO, string TRANS_NO, string U_YEAR, string TABLENAME, string Procedure_ID, string DEPT_CODE, string Notes)
        {
            try
            {
                string parameters, ServiceURL;
                ServiceURL = ServiceUrls.PELDADORDoETransReply;
                parameters = "U_NO=" + FormValue(U_NO) + "&TRANS_NO=" + FormValue(TRANS_NO) + "&U_YEAR=" + FormValue(U_YEAR) + "&TABLENAME=" + FormValue(TABLENAME) + "&Procedure_ID=" + FormValue(Procedure_ID) + "&DEPT_CODE=" + FormValue(DEPT_CODE) + "&Notes=" + FormValue(Notes) + "&Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                // Same two-value rewrite as DoETransKnown: the first value becomes ResultID and
                // the rest becomes ResultMessage.
                if (res.Contains("["))
                {
                    res = res.Substring(res.IndexOf("["));
                    res = res.Replace("</string>", "");
                    res = res.Replace("[\"", "[{\"ResultID\":\"");
                    res = res.Replace(",", ",\"ResultMessage\":");
                    res = res.Replace("]", "}]");
                }
                var list = JsonConvert.DeserializeObject<List<ETransActionResult>>(res);
                if (list.Count == 0)
                {
                    return new ETransActionResult();
                }
                else
                {
                    return list[0];
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Forwards a transaction to one or more employees and returns the first result row, a
        /// blank result, or null on failure.
        /// </summary>
        public async Task<ETransActionResult> DoETransTransfer(string U_NO, string TRANS_NO, string U_YEAR, string TABLENAME, string Procedure_ID, string DEPT_CODE, string[] EMP_NO, string notes)
        {
            try
            {
                string parameters, emp_no_param = "", ServiceURL;
                ServiceURL = ServiceUrls.PELDADORDoETransTransfer;
                // Each employee number becomes its own repeated field; for example, {"12","34"}
                // adds "&EMP_NO=12&EMP_NO=34". An empty array adds nothing, and a null array
                // throws and yields null.
                foreach (var item in EMP_NO)
                {
                    emp_no_param = emp_no_param + "&EMP_NO=" + FormValue(item);
                }
                parameters = "U_NO=" + FormValue(U_NO) + "&TRANS_NO=" + FormValue(TRANS_NO) + "&U_YEAR=" + FormValue(U_YEAR) + "&TABLENAME=" + FormValue(TABLENAME) + "&Procedure_ID=" + FormValue(Procedure_ID) + "&DEPT_CODE=" + FormValue(DEPT_CODE) + emp_no_param + "&Notes=" + FormValue(notes) + "&Pass=" + PASS;
                var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
                // Converts the two-value array reply into a ResultID and ResultMessage object, as
                // in the other action methods.
                if (res.Contains("["))
                {
                    res = res.Substring(res.IndexOf("["));
                    res = res.Replace("</string>", "");
                    res = res.Replace("[\"", "[{\"ResultID\":\"");
                    res = res.Replace(",", ",\"ResultMessage\":");
                    res = res.Replace("]", "}]");
                }
                var list = JsonConvert.DeserializeObject<List<ETransActionResult>>(res);
                if (list.Count == 0)
                {
                    return new ETransActionResult();
                }
                else
                {
                    return list[0];
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        public object MapXML(string xml, string elementName, Type modelType)
        {
            try
            {
                var root = new XmlRootAttribute();
                root.ElementName = elementName;
                root.Namespace = "http://tempuri.org/";
                // IsNullable lets a nil-marked element deserialize to null instead of failing.
                root.IsNullable = true;

                var ser = new XmlSerializer(modelType, root);
                object ret;

                using (TextReader reader = new StringReader(xml))
                {
                    ret = ser.Deserialize(reader);
                }

                return ret;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        /// <summary>
        /// Submits a permission request and maps the unwrapped reply to a message. An empty reply,
        /// or one containing "0" or "false", gives a fixed Arabic error message. Otherwise, "1" or
        /// "true" gives a fixed Arabic success message, and any other reply is returned as is.
        /// There is no try block, so request errors reach the caller.
        /// </summary>
        public async Task<string> RequestPermission(string permissionType, string permissionDate, string inTime, string outTime, string note)
        {
            string parameters = "PDate=" + FormValue(permissionDate) + "&PermissionType=" + FormValue(permissionType) + "&Note=" + FormValue(note) + "&INTime=" + FormValue(inTime) + "&OutTime=" + FormValue(outTime) + "&Pass=" + PASS;
            string ServiceURL = ServiceUrls.KAUEFormsPermission;
            var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
            res = getJSON(res);
            // The error tests run before the success tests, so a reply containing both "0" and "1"
            // is reported with the error message.
            if (string.IsNullOrEmpty(res))
                return "خطأ في إضافه الطلب";
            else if (res.Contains("0") || res.Contains("false"))
                return "خطأ في إضافه الطلب";
            else if (res.Contains("1") || res.Contains("true"))
                return "لقد تم إضافة الطلب";
            else
                return res;


        }
        /// <summary>
        /// Returns the user's past permission requests, or null for "No Result", an empty reply or
        /// a failed parse. With no try block, exceptions propagate to the caller.
        /// </summary>
        public async Task<List<PermissionUserModel>> GetRequestHistory()
        {
            List<PermissionUserModel> model = new List<PermissionUserModel>();
            string parameters = "Pass=" + PASS;
            string ServiceURL = ServiceUrls.KAUEFormsGetDetails;
            var res = await NetworkService.sharedService().POST2(ServiceURL, parameters);
            res = getJSON(res);
            if (res != "No Result" && res != null && res != "")
            {
                res = res.Remove(0, 10); // remove {"Table":[
                res = res.Remove(res.Length - 1, 1);//remove ]}
                model = JsonConvert.DeserializeObject<List<PermissionUserModel>>(res);
                if (model == null)
                    return null;
            }
            else
                return null;
            // Trims DESCRIPTIONFORM on each entry; an entry where it is null throws here.
            foreach (var i in model)
            {
                i.DESCRIPTIONFORM = i.DESCRIPTIONFORM.Trim();
            }
            return model;
        }
    }
}
