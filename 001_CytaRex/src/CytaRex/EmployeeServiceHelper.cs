/*
 * Wraps a set of form-posted web-service calls for employee, doctor, e-form, observatory (Marsad)
 * and e-transaction features behind one shared instance returned by sharedHelper. Each method
 * builds an "a=b&c=d" body, usually ending with the pass constant, sends it through
 * NetworkService.sharedService().POST2, strips the XML text around the returned JSON and
 * deserializes it into RootObject.Table lists or PELDADOR model lists. The XML is stripped either
 * by getJSON, which cuts between a namespace marker and "</string>", or by cutting at the first
 * "[". The instance keeps list properties (doctorSchedule, doctorInbox, MarsadMainKPI,
 * MarsadBranches) that, once non-null, are returned by their getters without a new request.
 * Failure is signalled by null in most list methods, by empty lists in the vacation methods and by
 * blank model objects in the e-transaction action methods.
 */
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CytaRex.Interfaces;
using PELDADOR.Models;
using CytaRex.Helpers;
using PELDADOR.Core.Helpers;
using PELDADOR.Enums;
using CytaRex.Models;
using Plugin.Geolocator;
using Plugin.DeviceInfo;
using PELDADOR.Helpers;

namespace CytaRex
{
    /// <summary>
    /// متصل الخدمات الخاصة بالاعضاء.
    /// </summary>
    public class EmployeeServiceHelper : BaseHelper
    {
        /// <summary>
        /// Created once when the type is initialized; every caller of sharedHelper gets this same
        /// object, so the cached list properties and the employee ID are shared by all screens that
        /// use it.
        /// </summary>
        private static readonly EmployeeServiceHelper sharedEmployeeHelper = new EmployeeServiceHelper();
        /// <summary>
        /// Backing value for employeeID; while it stays null the getter falls back to the student
        /// helper's ID.
        /// </summary>
        private string _employeeID;

        /// <summary>
        /// The password.
        /// </summary>
        public const string PASS = "YOUR_SERVICE_PASS";

        /// <summary>
        /// Sent instead of PASS by the Marsad region methods, as the lowercase "pass" field or as
        /// the pass property of the save model.
        /// </summary>
        private const string MARSAD_PASS = "YOUR_MARSAD_PASS";
        
        INetworkService networkService;

        /// <summary>
        /// The name of the employee.
        /// </summary>
        public string employeeName { get; set; }

        /// <summary>
        /// The doctor schedule.
        /// </summary>
        public List<DoctorSchedule> doctorSchedule { get; set; }

        /// <summary>
        /// The doctor inbox.
        /// </summary>
        public List<Table> doctorInbox { get; set; }

        /// <summary>
        /// المؤشر الرئيسي للمرصد .
        /// </summary>
        public List<Table> MarsadMainKPI { get; set; }

        /// <summary>
        ///  فروع المرصد .
        /// </summary>
        public List<Table> MarsadBranches { get; set; }

        /// <summary>
        /// The employee I.
        /// </summary>
        public string employeeID
        {
            // Returns the stored ID when one was set, otherwise
            // StudentServicesHelper.sharedHelper().stdID. Setting it back to null brings the
            // fallback back, so every request that sends employeeID (messages, Marz positions,
            // Marsad history and save) uses whichever ID is current at the moment of the call.
            get
            {
                if (_employeeID != null)
                {
                    return _employeeID;
                }
                else
                    return StudentServicesHelper.sharedHelper().stdID;
            }
            set { this._employeeID = value; }
        }
        #region Rewards&Disciplines
        /// <summary>
        /// The transaction in.
        /// </summary>
        /// <returns>The transaction in.</returns>
        public async Task<List<Table>> GetTransactionIn()
        {
            // The body carries only the pass field; no employee ID is added here.
            string pass = "Pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetTransactionIn, pass);
            responseString = getJSON(responseString);
            // getJSON returns an empty string when the envelope marker is missing, and that case
            // also fails this text test and gives null, as does any body with no "Table" text.
            if (!responseString.Contains("Table")) return null;
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            var list = rootObject.Table;
            return list;
        }
        /// <summary>
        /// The transaction out.
        /// </summary>
        /// <returns>The transaction out.</returns>
        public async Task<List<Table>> GetTransactionOut()
        {
            string pass = "Pass=" + PASS;
            // Same steps as GetTransactionIn; only the endpoint differs.
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetTransactionOut, pass);
            responseString = getJSON(responseString);
            if (!responseString.Contains("Table")) return null;
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            var list = rootObject.Table;
            return list;
        }

        #endregion

        #region external
        /// <summary>
        /// Shareds the helper.
        /// </summary>
        /// <returns>The helper.</returns>
        public static EmployeeServiceHelper sharedHelper()
        {
            // Always returns the single static instance, never a new one.
            return sharedEmployeeHelper;
        }

        /// <summary>
        /// Initializes a new instance of the<see cref="EmployeeServiceHelper"/> class.
        /// </summary>
        public EmployeeServiceHelper()
        {
            // The constructor also runs for the static instance, so this runs at type
            // initialization.
            networkService = NetworkService.sharedService();
        }

        /// <summary>
        /// Gets the descisions.
        /// </summary>
        /// <returns>The descisions.</returns>
        /// <param name="date">Date.</param>
        public async Task<List<Table>> GetDescisions(string date)
        {
            // GetCirculars sends 1 for this field to the same two endpoints; apart from the t_
            // field copy below, the two methods are the same.
            string parameters = "tamemGararType=2";
            string serviceUrl;
            string responseString = string.Empty;
            // A null date asks the endpoint without a date filter; any other value is put in front
            // of the body as it is, so it must already be a "name=value" fragment, for example
            // "Day=5" gives "Day=5&tamemGararType=2".
            if (date == null)
            {
                serviceUrl = ServiceUrls.PELDADORGetDecisionsAndCirculations;
                responseString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            }
            else
            {
                parameters = date + "&" + parameters;
                serviceUrl = ServiceUrls.PELDADORGetDecisionsAndCirculationsForDate;
                responseString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            }
            // Checked on the raw body before any unwrapping: any text containing "msgBody" is read
            // as a server message instead of data and gives null.
            if (responseString.Contains("msgBody")) return null;
            // A bare array is turned into the {"Table":[...]} shape RootObject expects by
            // rewriting every "[{" and "}]" in the raw body, for example [{"g_no":1}] becomes
            // {"Table":[{"g_no":1}]}. Since Replace hits every occurrence, nested arrays of
            // objects are wrapped too.
            if (!responseString.Contains("Table"))
            {
                responseString = responseString.Replace("[{", "{\"Table\":[{");
                responseString = responseString.Replace("}]", "}]}");
            }
            // The wrapping above runs on the full envelope, so it has to happen before getJSON;
            // getJSON then returns the wrapped JSON.
            responseString = getJSON(responseString);
            // An empty string here means the envelope marker was not found once; "[]" is an empty
            // result. Both give null instead of an empty list.
            if (responseString == "" || responseString == "[]") return null;
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            if (rootObject == null || rootObject.Table == null || rootObject.Table.Count == 0) return null;
            var list = rootObject.Table;
            // Decision rows arrive with g_ columns; copying them into the t_ properties lets
            // callers read number, date, title and serial the same way for decisions as for the
            // other lists. GetCirculars has no such copy.
            foreach (var item in list)
            {
                item.t_no = item.g_no;
                item.t_date = item.g_date;
                item.t_title = item.g_title;
                item.t_Serial = item.g_Serial;
            }
            return list;
        }

        /// <summary>
        /// Gets the circulars.
        /// </summary>
        /// <returns>The circulars.</returns>
        /// <param name="date">Date.</param>
        public async Task<List<Table>> GetCirculars(string date)
        {
            string parameters = "tamemGararType=1";
            string serviceUrl;
            string responseString = string.Empty;
            if (date == null)
            {
                serviceUrl = ServiceUrls.PELDADORGetDecisionsAndCirculations;
                responseString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            }
            else
            {
                parameters = date + "&" + parameters;
                serviceUrl = ServiceUrls.PELDADORGetDecisionsAndCirculationsForDate;
                responseString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            }
            // From here the steps are those of GetDescisions: message check, array wrapping,
            // unwrapping, then null for any empty result.
            if (responseString.Contains("msgBody")) return null;
            if (!responseString.Contains("Table"))
            {
                responseString = responseString.Replace("[{", "{\"Table\":[{");
                responseString = responseString.Replace("}]", "}]}");
            }
            responseString = getJSON(responseString);
            if (responseString == "" || responseString == "[]") return null;
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            if (rootObject == null || rootObject.Table == null || rootObject.Table.Count == 0) return null;
            var list = rootObject.Table;
            return list;
        }

        /// <summary>
        /// Downloads the circulars and decisions attachment.
        /// </summary>
        /// <returns>The circulars and decisions attachment.</returns>
        /// <param name="Serial">Serial.</param>
        /// <param name="tamemGararType">Tamem garar type.</param>
        public async Task<string> DownloadCircularsAndDecisionsAttachment(string Serial, string tamemGararType)
        {
            // Unlike the list methods, this result is not passed through getJSON; the raw text is
            // handed to the inherited MapXML below.
            string serviceURL = ServiceUrls.KAUdownloadTamemGararFile;

            string parameters = "Serial=" + Serial + "&tamemGararType=" + tamemGararType;

            var dataString = await NetworkService.sharedService().POST2(serviceURL, parameters);
            // When the body holds a "[", everything before its first "[" is dropped and each
            // "</string>" is removed; a body with no "[" goes to MapXML unchanged.
            if (dataString.Contains("["))
            {
                dataString = dataString.Substring(dataString.IndexOf("["));
                dataString = dataString.Replace("</string>", "");
            }
            // MapXML is asked for the "base64Binary" element as a string; the value is returned
            // exactly as MapXML gives it.
            return (string)(MapXML(dataString, "base64Binary", typeof(string)));

        }
        #endregion

        #region personal info
        /// <summary>
        /// Gets the vacations under process.
        /// </summary>
        /// <returns>The vacations under process.</returns>
        public async Task<List<Table>> GetVacationsUnderProcess()
        {
            string pass = "Pass=" + PASS;
            // The body carries only the pass field.
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetVacationsUnderProcess, pass);
            responseString = getJSON(responseString);
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            List<Table> list;
            // Unlike most methods here, a null parse result, a missing Table or an empty Table all
            // give an empty list, so callers can bind the result without a null check.
            if (rootObject == null || rootObject.Table == null || rootObject.Table.Count == 0)
                list = new List<Table>();
            else
                list = rootObject.Table;
            return list;
        }

        /// <summary>
        /// Requests the vacation.
        /// </summary>
        /// <returns>The vacation.</returns>
        /// <param name="period">Period.</param>
        /// <param name="date">Date.</param>
        public async Task<Dictionary<bool, string>> requestVacation(string period, string date)
        {
            // The result always holds exactly one entry when it is not null: key false with the
            // server's message, or key true with the raw unwrapped text.
            Dictionary<bool, string> resultDictionary = new Dictionary<bool, string>();
            // Start date and period are sent as given, with no formatting or checks here.
            string parameters = "start_Date=" + date + "&period=" + period + "&Pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORRequestVacation, parameters);
            // Only an exactly empty raw response gives null; any other body gets a dictionary.
            if (responseString == "") return null;
            responseString = getJSON(responseString);
            // A bracketed reply is read as the failure message. Every "[", "]" and double quote is
            // removed, so ["X"] becomes false: X, and any brackets or quotes inside the message
            // are lost too.
            if (responseString.Contains("["))
            {
                responseString = responseString.Replace("[", "").Replace("]", "").Replace("\"", "");
                resultDictionary.Add(false, responseString);
            }
            else
                resultDictionary.Add(true, responseString);
            return resultDictionary;
        }

        /// <summary>
        /// Gets the vacations history.
        /// </summary>
        /// <returns>The vacations history.</returns>
        public async Task<List<Table>> GetVacationsHistory()
        {
            string pass = "Pass=" + PASS;
            // Same flow as GetVacationsUnderProcess against the history endpoint, also returning
            // an empty list when nothing comes back.
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetVacationsHistory, pass);
            responseString = getJSON(responseString);
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            List<Table> list;
            if (rootObject == null || rootObject.Table == null || rootObject.Table.Count == 0)
                list = new List<Table>();
            else
                list = rootObject.Table;
            return list;
        }

        /// <summary>
        /// Gets the JSON.
        /// </summary>
        /// <returns>The JSON.</returns>
        /// <param name="response">Response.</param>
        private string getJSON(string response)
        {
            // The web service wraps its JSON in an XML element whose opening tag ends with this
            // namespace marker and the closing ">".
            string stringSeparator = "\"http://tempuri.org/\">";
            // The marker has to occur exactly once, giving two parts; with no match or with
            // several matches the method falls through to the empty string.
            string[] result = response.Split(new string[] { stringSeparator }, StringSplitOptions.None);
            // that mean all json is there between the above separator & </string> separator
            stringSeparator = "</string>";
            // For a body shaped like <string xmlns="…marker">{"Table":[]}</string>, result[1] is
            // {"Table":[]}</string>, and cutting at the first "</string>" leaves {"Table":[]}.
            if (result.Length == 2)
            {
                string stringSeparator2 = "</anyType>";
                string jsonString = result[1];
                if (jsonString.Contains(stringSeparator2))
                {
                    // Every "</anyType>" is removed from the text after the marker before the cut
                    // at "</string>".
                    jsonString = jsonString.Replace(stringSeparator2, "");
                }
                string[] json = jsonString.Split(new string[] { stringSeparator }, StringSplitOptions.None);
                return json[0];
            }
            // if false there is something impossible ,just return empty string 
            return "";
        }
        #endregion
        #region salary



        /// <summary>
        /// Submits the salary.
        /// </summary>
        /// <returns>The salary.</returns>
        /// <param name="email">Email.</param>
        /// <param name="toWhom">To whom.</param>
        public async Task<bool> SubmitSalary(string email, string toWhom)
        {
            // The three fields are added to the body as given, with no encoding.
            string parameters = "Email=" + email + "&ToWhom=" + toWhom + "&Pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORSubmitSalaryRequest, parameters);
            // Success is any body whose content, once unwrapped from the XML envelope, contains
            // the character '1'.
            return getJSON(responseString).Contains("1");
        }

        /// <summary>
        /// Edits the personal info.
        /// </summary>
        /// <returns>The personal info.</returns>
        /// <param name="city">City.</param>
        /// <param name="neighborhood">Neighborhood.</param>
        /// <param name="street">Street.</param>
        /// <param name="phoneNO">Phone no.</param>
        /// <param name="mobileNo">Mobile no.</param>
        /// <param name="altEmail">Alt email.</param>
        public async Task<bool> EditPersonalInfo(string city, string neighborhood, string street, string phoneNO, string mobileNo, string altEmail)
        {
            string parameters = "City=" + city + "&Neighborhood=" + neighborhood + "&Street=" + street + "&PhoneNO=" + phoneNO + "&MobileNo=" + mobileNo + "&AltEmail=" + altEmail + "&Pass=" + PASS;
            // This method does not call getJSON.
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetEmployeePersonalInfoEdit, parameters);
            // Success means the raw response, envelope included, contains "true" anywhere.
            return responseString.Contains("true");
        }

        /// <summary>
        /// Edits the word info.
        /// </summary>
        /// <returns>The word info.</returns>
        /// <param name="phone">Phone.</param>
        /// <param name="email">Email.</param>
        public async Task<bool> EditWordInfo(string phone, string email)
        {
            string parameters = "WorkPhone=" + phone + "&Email=" + email + "&Pass=" + PASS;
            // Sends only the work phone and e-mail; success is judged on the raw response, as in
            // EditPersonalInfo.
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetEmployeeWorkInfoEdit, parameters);
            return responseString.Contains("true");
        }


        #endregion

        #region assessment
        /// <summary>
        /// Views the marz positions.
        /// </summary>
        /// <returns>The marz positions.</returns>
        public async Task<List<Table>> ViewMarzPositions()
        {
            // User_Name is employeeID, which may be the student helper's ID when none was set, and
            // this endpoint group uses lowercase "pass".
            string parameters = "User_Name=" + employeeID + "&pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORViewMarzPositions, parameters);
            // getJSON's empty string for a missing envelope falls through to the null checks
            // below, as does a result with no rows.
            var rootObject = JsonConvert.DeserializeObject<RootObject>(getJSON(responseString));
            if (rootObject == null || rootObject.Table == null || rootObject.Table.Count == 0)
                return null;
            return rootObject.Table;
        }

        /// <summary>
        /// Views the marz tasks for position identifier.
        /// </summary>
        /// <returns>The marz tasks for position identifier.</returns>
        /// <param name="identifier">Identifier.</param>
        public async Task<List<Table>> ViewMarzTasksForPositionId(string identifier)
        {
            // The position identifier is sent in the User_Name field, not the employee ID.
            string parameters = "User_Name=" + identifier + "&pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORViewMarzViewTasks, parameters);
            var rootObject = JsonConvert.DeserializeObject<RootObject>(getJSON(responseString));
            if (rootObject == null || rootObject.Table == null || rootObject.Table.Count == 0)
                return null;
            return rootObject.Table;
        }

        /// <summary>
        /// Views the marz task details.
        /// </summary>
        /// <returns>The marz task details.</returns>
        /// <param name="taskId">Task identifier.</param>
        public async Task<List<Table>> ViewMarzTaskDetails(string taskId)
        {
            // The task ID goes in the TID field; no user ID is sent.
            string parameters = "TID=" + taskId + "&pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORViewMarzViewTaskDetails, parameters);
            var rootObject = JsonConvert.DeserializeObject<RootObject>(getJSON(responseString));
            if (rootObject == null || rootObject.Table == null || rootObject.Table.Count == 0)
                return null;
            return rootObject.Table;
        }

        /// <summary>
        /// Gets the personal info.
        /// </summary>
        /// <returns>The personal info.</returns>
        public async Task<List<Table>> GetPersonalInfo()
        {
            string parameters = "Pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetEmployeePersonalInfo, parameters);
            responseString = getJSON(responseString);
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            var list = new List<Table>();
            // An empty or missing Table gives null here, not the empty list created just above.
            if (rootObject == null || rootObject.Table == null || rootObject.Table.Count == 0) return null;
            list = rootObject.Table;
            return list;
        }

        /// <summary>
        /// Gets the work info.
        /// </summary>
        /// <returns>The work info.</returns>
        public async Task<List<Table>> GetWorkInfo()
        {
            // Same pattern as GetPersonalInfo against the work-info endpoint, with null for an
            // empty result.
            string parameters = "Pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetEmployeeWorkInfo, parameters);
            responseString = getJSON(responseString);
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            if (rootObject == null || rootObject.Table == null || rootObject.Table.Count == 0)
                return null;
            return rootObject.Table;
        }
        #endregion
        #region E-Form

        /// <summary>
        /// Requests the visa.
        /// </summary>
        /// <returns>The visa.</returns>
        /// <param name="issueOrCancelIndex"> index.(1 = Issue , 0 = Cancel)</param>
        /// <param name="visaNum">Visa number.</param>
        /// <param name="durationOfVisaIndex">Duration of visa index. (1 = Part-Time , 2 = Full-Time)</param>
        /// <param name="passportNum">Passport number.</param>
        /// <param name="expiryPassportDate">Expiry passport date.</param>
        /// <param name="paymentOfFeesIndex">. (1 = College , 0 = Staff Member)</param>
        /// <param name="requestedNum">Requested number.</param>
        /// <param name="note">Note.</param>
        /// <param name="decision">Proganjz.</param>
        /// <param name="proganjzNum">Proganjz number.</param>
        public async Task<string> RequestVisa(string issueOrCancelIndex, string visaNum, string durationOfVisaIndex, string passportNum, string expiryPassportDate, string paymentOfFeesIndex, string requestedNum, string note, string decision, string proganjzNum)
        {
            // The keys must match the service exactly as written, including the spelling of
            // RequstedOecordedOromAnjez; values are joined in without encoding.
            string parameters = "IssueOrCancellationOfVisa=" + issueOrCancelIndex +
                                "&VisaNo=" + visaNum +
                                "&DurationOfTheVisa=" + durationOfVisaIndex +
                                "&PassportNumber=" + passportNum +
                                "&ExpiryPassport=" + expiryPassportDate +
                                "&PaymentOfFees=" + paymentOfFeesIndex +
                                "&RequstedOecordedOromAnjez=" + requestedNum +
                                "&Note=" + note +
                                "&Decisions=" + decision +
                                "&proganjz=" + proganjzNum +
                                "&Pass=" + PASS;
            // The caller gets a display string, not a flag: one of two fixed Arabic texts or the
            // unwrapped server text.
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.KAUEFormsRequestVisa, parameters);
            responseString = getJSON(responseString);
            // An empty unwrapped body (no envelope found, or empty content) gives the Arabic
            // failure text.
            if (String.IsNullOrEmpty(responseString))
                return "خطأ في إضافه الطلب";
            // The failure test runs first and uses Contains, so any reply holding a "0" anywhere
            // counts as failure even if it also holds "1"; for example "10" gives the failure
            // text.
            if (responseString.Contains("0") || responseString.Contains("false"))
                return "خطأ في إضافه الطلب";
            else if (responseString.Contains("1") || responseString.Contains("true"))
                return "لقد تم إضافة الطلب";
            // Only text that holds none of "0", "1", "true" or "false" reaches here and is shown
            // as the server sent it.
            return responseString;
        }

        /// <summary>
        /// Requests the permission.
        /// </summary>
        /// <returns>The permission.</returns>
        /// <param name="permissionType">Permission type.</param>
        /// <param name="permissionDate">Permission date.</param>
        /// <param name="inTime">In time.</param>
        /// <param name="outTime">Out time.</param>
        /// <param name="note">Note.</param>
        public async Task<string> RequestPermission(string permissionType, string permissionDate, string inTime, string outTime, string note)
        {
            // Date, type, note and the in and out times are sent as given; their formats are
            // whatever the permission endpoint expects.
            string parameters = "PDate=" + permissionDate +
                                "&PermissionType=" + permissionType +
                                "&Note=" + note +
                                "&INTime=" + inTime +
                                "&OutTime=" + outTime +
                                "&Pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.KAUEFormsPermission, parameters);
            responseString = getJSON(responseString);
            // Result mapping is the same as in RequestVisa: empty or "0"/"false" means the failure
            // text, "1"/"true" the success text, anything else the raw text.
            if (String.IsNullOrEmpty(responseString))
                return "خطأ في إضافه الطلب";
            if (responseString.Contains("0") || responseString.Contains("false"))
                return "خطأ في إضافه الطلب";
            else if (responseString.Contains("1") || responseString.Contains("true"))
                return "لقد تم إضافة الطلب";
            return responseString;
        }

        /// <summary>
        /// Gets the request history.
        /// </summary>
        /// <returns>The request history.</returns>
        public async Task<List<Table>> GetRequestHistory()
        {
            string parameters = "Pass=" + PASS;
            // Request history uses only the pass field; the server works out whose requests to
            // return.
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.KAUEFormsGetDetails, parameters);
            responseString = getJSON(responseString);
            // The service names its array Table1; renaming every "Table1" lets it land in
            // RootObject.Table. Any other text holding "Table1" is changed as well, for example
            // "Table10" becomes "Table0".
            responseString = responseString.Replace("Table1", "Table");
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            if (rootObject == null || rootObject.Table == null || rootObject.Table.Count == 0)
                return null;
            return rootObject.Table;
        }

        /// <summary>
        /// E-form descisions 
        /// </summary>
        /// <returns>The EF orms decisions.</returns>
        public async Task<List<Table>> GetEFormsDecisions()
        {
            string parameters = "Pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.KAUEFormsGetDecisions, parameters);
            responseString = getJSON(responseString);
            // Parsed straight into RootObject, with null for an empty result.
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            if (rootObject == null || rootObject.Table == null || rootObject.Table.Count == 0)
                return null;
            return rootObject.Table;
        }
        #endregion

        #region messages

        /// <summary>
        /// Gets the inbox.
        /// </summary>
        /// <returns>The inbox.</returns>
        public async Task<List<Table>> GetInbox(string Flag, bool isArchive)
        {
            // Once doctorInbox holds a list it is returned for every call, whatever Flag and
            // isArchive are.
            if (doctorInbox != null)
                return doctorInbox;
            // DocID is employeeID for every user type, and Flag is appended as given.
            string parameters = "DocID=" + employeeID + "&Pass=" + PASS + "&flag=" + Flag;
            var serviceUrl = "";
            // The endpoint depends on the logged-in user type: doctors get the inbox or archive
            // endpoint according to isArchive; employees and company employees get the employee
            // messages endpoint whatever isArchive is. Any other user type leaves the URL empty,
            // and POST2 is still called with it.
            if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
            {
                if (isArchive == false)
                    serviceUrl = ServiceUrls.PELDADORGetDoctorMessages;
                else
                    serviceUrl = ServiceUrls.PELDADORGetDoctorArchiveMessages;
            }
            else if (UserHelper.sharedHelper().userType == (int)UserType.Employee || UserHelper.sharedHelper().userType == (int)UserType.CompanyEmployee)
                serviceUrl = ServiceUrls.PELDADORGetEmpMsgs;

            var responseString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            responseString = getJSON(responseString);
            // A body with no "Table" text gives null.
            if (responseString.Contains("Table"))
            {
                var tables = JsonConvert.DeserializeObject<RootObject>(responseString).Table;
                doctorInbox = doctorInbox;
                // Rows that carry msgcount are a count reply and are returned untouched; only
                // message rows are reshaped below, and only when the first row lacks msgcount.
                if (tables.Count != 0 && tables[0].msgcount == null) // not receiving message counts
                    foreach (var item in tables)
                    {
                        // Keeps the text before the first 'T', so a timestamp written as date,
                        // 'T', time becomes just the date. A value with no 'T' makes IndexOf
                        // return -1, and String.Remove then throws.
                        item.Sent_Date = item.Sent_Date.Remove(item.Sent_Date.IndexOf('T'));
                        // The sender label is chosen by the current user type: students see a
                        // doctor label, doctors a student label, everyone else a generic sender
                        // label.
                        if (UserHelper.sharedHelper().userType == (int)UserType.Student)
                            item.SENDER_TYPE = "الدكتور:";
                        else if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
                            item.SENDER_TYPE = "الطالب:";
                        else
                            item.SENDER_TYPE = "المرسل:";
                    }
                return tables;
            }
            return null;
        }

        /// <summary>
        /// Gets the sent inbox.
        /// </summary>
        /// <returns>The sent inbox.</returns>
        public async Task<List<Table>> GetSentInbox(string Flag, bool isArchive)
        {
            // Checks the same doctorInbox list as GetInbox, so once it is set both methods return
            // it.
            if (doctorInbox != null)
                return doctorInbox;
            string parameters = "DocID=" + employeeID + "&Pass=" + PASS + "&flag=" + Flag;
            var serviceUrl = "";
            // Doctors get the sent-messages endpoint, or the same archive endpoint GetInbox uses
            // when isArchive is true; employees and company employees get the employee messages
            // endpoint.
            if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
            {
                if (isArchive == false)
                    serviceUrl = ServiceUrls.PELDADORGetDoctorSentMsgs;
                else
                    serviceUrl = ServiceUrls.PELDADORGetDoctorArchiveMessages;
            }
            else if (UserHelper.sharedHelper().userType == (int)UserType.Employee || UserHelper.sharedHelper().userType == (int)UserType.CompanyEmployee)
                serviceUrl = ServiceUrls.PELDADORGetEmpMsgs;

            var responseString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            responseString = getJSON(responseString);
            if (responseString.Contains("Table"))
            {
                var tables = JsonConvert.DeserializeObject<RootObject>(responseString).Table;
                doctorInbox = doctorInbox;
                // Message rows are reshaped exactly as in GetInbox: date trimmed at 'T' and a
                // sender label set by user type.
                if (tables.Count != 0 && tables[0].msgcount == null) // not receiving message counts
                    foreach (var item in tables)
                    {
                        item.Sent_Date = item.Sent_Date.Remove(item.Sent_Date.IndexOf('T'));
                        if (UserHelper.sharedHelper().userType == (int)UserType.Student)
                            item.SENDER_TYPE = "الدكتور:";
                        else if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
                            item.SENDER_TYPE = "الطالب:";
                        else
                            item.SENDER_TYPE = "المرسل:";
                    }
                return tables;
            }
            return null;
        }


        /// <summary>
        /// Gets the doctor schedule.
        /// </summary>
        /// <returns>The doctor schedule.</returns>
        public async Task<List<DoctorSchedule>> GetDoctorSchedule()
        {
            // Once filled by an earlier successful call, the stored schedule is returned until a
            // caller sets the property back to null.
            if (doctorSchedule != null)
                return doctorSchedule;
            string parameters = "DocID=" + employeeID + "&Pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORDoctorSchedule, parameters);
            responseString = getJSON(responseString);
            // Success is judged by the text "DoctorSchedule" in the unwrapped JSON; the rows come
            // from RootObject.doctorSchedule, not from Table.
            if (responseString.Contains("DoctorSchedule"))
            {
                var tables = JsonConvert.DeserializeObject<RootObject>(responseString).doctorSchedule;
                // Stored here so the next call is served from memory.
                doctorSchedule = tables;
                return tables;

            }
            return null;
        }

        /// <summary>
        /// Sends the message to student.
        /// </summary>
        /// <returns>The message to student.</returns>
        /// <param name="doctorId">Doctor identifier.</param>
        /// <param name="studentId">Student identifier.</param>
        /// <param name="crn">Crn.</param>
        /// <param name="termCode">Term code.</param>
        /// <param name="msgText">Message text.</param>
        /// <param name="sendMail">Send mail.</param>
        public Task<string> SendMsgToStudent(string doctorId, string studentId, string crn, string termCode, string msgText, string sendMail)
        {
            // DocID is taken from UserHelper.sharedHelper().userID, and the text is appended as
            // given.
            string parameters = "DocID=" + UserHelper.sharedHelper().userID +
                                "&StdID=" + studentId +
                                "&Crn=" + crn +
                                "&TermCode=" + termCode +
                                "&MsgText=" + msgText +
                                "&SendEmail=" + sendMail + "&Pass=" + PASS;
            // Not async: POST2's task is handed back directly, so the caller receives the raw
            // response, envelope included, and any failure surfaces when the caller awaits it.
            var responseString = NetworkService.sharedService().POST2(ServiceUrls.PELDADORMsgSendDoctorStdMsg, parameters);
            return responseString;
        }

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <returns>The message.</returns>
        /// <param name="doctorId">Doctor identifier.</param>
        /// <param name="crn">Crn.</param>
        /// <param name="termCode">Term code.</param>
        /// <param name="msgText">Message text.</param>
        /// <param name="sendMail">Send mail.</param>
        public Task<string> SendMsg(string doctorId, string crn, string termCode, string msgText, string sendMail)
        {
            // Same body as SendMsgToStudent without StdID, sent to the general doctor message
            // endpoint, so no student is named.
            string parameters = "DocID=" + UserHelper.sharedHelper().userID +
                                "&Crn=" + crn +
                                "&TermCode=" + termCode +
                                "&MsgText=" + msgText +
                                "&SendEmail=" + sendMail + "&Pass=" + PASS;
            var responseString = NetworkService.sharedService().POST2(ServiceUrls.PELDADORMsgSendDoctorMsg, parameters);
            return responseString;
        }

        /// <summary>
        /// Sends the reply message.
        /// </summary>
        /// <returns>The reply message.</returns>
        /// <param name="msgId">Message identifier.</param>
        /// <param name="msgType">Message type.</param>
        /// <param name="msgText">Message text.</param>
        /// <param name="sendMail">Send mail.</param>
        public Task<string> SendReplyMsg(string msgId, string msgType, string msgText, string sendMail)
        {
            // SenderID is employeeID and SenderType is always "D"; the reply is tied to the
            // original through MainMsgID and MainMsgType.
            string parameters = "SenderID=" + employeeID +
                                "&SenderType=D&MainMsgID=" + msgId +
                                "&MainMsgType=" + msgType +
                                "&ReplyText=" + msgText +
                                "&SendEmail=" + sendMail + "&Pass=" + PASS;
            // The raw POST2 task is returned without unwrapping, as in the other send methods.
            var responseString = NetworkService.sharedService().POST2(ServiceUrls.PELDADORMsgSendReplyMsg, parameters);
            return responseString;
        }
        #endregion
        #region PELDADOR-Marsad 
        /// <summary>
        /// Gets the branches.
        /// </summary>
        /// <returns>The branches.</returns>
        public async Task<List<Table>> getBranches()
        {
            // MarsadBranches is returned as is when set; no code here assigns it, so a request is
            // made unless it was set from outside.
            if (MarsadBranches != null)
                return MarsadBranches;
            // The Marsad endpoints take the Marsad pass and LangAr=true.
            string parameters = "pass=" + MARSAD_PASS + "&LangAr=true";
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORMarsadGetBranches, parameters);
            responseString = getJSON(responseString);
            // The service returns a bare array; wrapping it as {Table:[...]} lets it parse into
            // RootObject. The key is unquoted, which Json.NET accepts. For example [{"ID":1}]
            // becomes {Table:[{"ID":1}]}.
            responseString = "{Table:" + responseString + "}";
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            // Each non-null IMG_NAME has its carriage returns and line feeds removed and then gets
            // the fixed image base address in front, so "a.png\r\n" becomes that base plus
            // "a.png". Rows with a null IMG_NAME are left as they are.
            foreach (var item in rootObject.Table)
            {
                if (item.IMG_NAME != null)
                {
                    item.IMG_NAME = item.IMG_NAME.Replace("\n", "");
                    item.IMG_NAME = item.IMG_NAME.Replace("\r", "");
                    item.IMG_NAME = "https://observatory.example/APP_IMG/" + item.IMG_NAME;
                }
            }
            return rootObject.Table;
        }

        /// <summary>
        /// Gets the main KPI.
        /// </summary>
        /// <returns>The main KPI.</returns>
        public async Task<List<Table>> getMainKPI()
        {
            // Same cache rule as getBranches, using MarsadMainKPI.
            if (MarsadMainKPI != null)
                return MarsadMainKPI;
            string parameters = "pass=" + MARSAD_PASS + "&LangAr=true";
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORMarsadGetMainKPI, parameters);
            // Unwrapping, wrapping, parsing and the IMG_NAME rewrite match getBranches; only the
            // endpoint differs.
            responseString = getJSON(responseString);
            responseString = "{Table:" + responseString + "}";
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            foreach (var item in rootObject.Table)
            {
                if (item.IMG_NAME != null)
                {
                    item.IMG_NAME = item.IMG_NAME.Replace("\n", "");
                    item.IMG_NAME = item.IMG_NAME.Replace("\r", "");
                    item.IMG_NAME = "https://observatory.example/APP_IMG/" + item.IMG_NAME;
                }
            }
            return rootObject.Table;
        }

        /// <summary>
        /// Gets the sub KPI.
        /// </summary>
        /// <returns>The sub KPI.</returns>
        /// <param name="mainKPI_ID">Main KPI identifier.</param>
        public async Task<List<Table>> getSubKPI(string mainKPI_ID)
        {
            // Not cached: every call asks for the sub-criteria of the given main criterion.
            string parameters = "pass=" + MARSAD_PASS + "&MainKpi=" + mainKPI_ID + "&LangAr=true";
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORMarsadGetSubKPI, parameters);
            responseString = getJSON(responseString);
            // Same wrapping and IMG_NAME rewrite as getBranches.
            responseString = "{Table:" + responseString + "}";
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            foreach (var item in rootObject.Table)
            {
                if (item.IMG_NAME != null)
                {
                    item.IMG_NAME = item.IMG_NAME.Replace("\n", "");
                    item.IMG_NAME = item.IMG_NAME.Replace("\r", "");
                    item.IMG_NAME = "https://observatory.example/APP_IMG/" + item.IMG_NAME;
                }
            }
            return rootObject.Table;
        }

        /// <summary>
        /// Adds the new rasd.
        /// </summary>
        /// <returns>The new rasd.</returns>
        /// <param name="title">Title.</param>
        /// <param name="mainKPI_ID">Main KPI identifier.</param>
        /// <param name="subKPI_ID">Sub KPI identifier.</param>
        /// <param name="branch_ID">Branch identifier.</param>
        /// <param name="description">Description.</param>
        /// <param name="fileTitle">File title.</param>
        public async Task<string> AddNewRasd(string title, string mainKPI_ID, string subKPI_ID, string branch_ID, string description, string fileTitle)
        {
            // Fixed values sent with every new entry: ToSiteID 0, UserRank 0, Status 1.
            string toSiteID = "0", userRank = "0", status = "1";
            string location = "";
            try
            {
                // A location fix is attempted first; DesiredAccuracy is 100 (meters in the
                // geolocator plugin) and the wait is capped at 10000 ms, that is 10 seconds.
                var locator = CrossGeolocator.Current;
                locator.DesiredAccuracy = 100;
                var position = await locator.GetPositionAsync(TimeSpan.FromMilliseconds(10000));
                // Longitude comes first, then latitude, joined by ";"; for example 39.2 and 21.5
                // give "39.2;21.5". ToString uses the current culture, so the decimal separator
                // follows the device settings. When geolocation is reported disabled the location
                // is empty.
                location = locator.IsGeolocationEnabled ? position.Longitude.ToString() + ";" + position.Latitude.ToString() : "";

            }
            catch (Exception)
            {
                // Any failure while getting the position, such as a timeout or a refused
                // permission, leaves the location empty, and the entry is still saved.
                location = "";

            }

            // The entry is sent as a model object, not a form string; Practice is always empty,
            // AddedBy is employeeID and DeviceID is the plugin's device identifier.
            CytaRex.Models.Common.MarsadSaveDataModel parameter = new CytaRex.Models.Common.MarsadSaveDataModel();
            parameter.pass = MARSAD_PASS;
            parameter.AimBranch = branch_ID;
            parameter.MainCriterion = mainKPI_ID;
            parameter.SubCriterion = subKPI_ID;
            parameter.Practice = "";
            parameter.Title = title;
            parameter.Description = description;
            parameter.ToSiteID = toSiteID;
            parameter.Status = status;
            parameter.AddedBy = employeeID;
            parameter.DeviceID = CrossDeviceInfo.Current.Id;
            parameter.FileTitle = fileTitle;
            parameter.Location = location;
            parameter.UserRank = userRank;
            // Saved through MarsadJsonRequest instead of POST2, and the reply text is returned
            // unchanged.
            var responseString = await NetworkService.sharedService().MarsadJsonRequest(ServiceUrls.PELDADORMarsadSaveDate, parameter);
            return responseString;
        }

        /// <summary>
        /// Gets the marsad history.
        /// </summary>
        /// <returns>The marsad history.</returns>
        public async Task<List<Table>> getMarsadHistory()
        {
            // Uid is employeeID, so the history belongs to whoever employeeID resolves to at the
            // moment of the call.
            string parameters = "pass=" + MARSAD_PASS + "&Uid=" + employeeID + "&LangAr=true";
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORMarsadListUser, parameters);
            responseString = getJSON(responseString);
            if (responseString.Contains("</anyType>"))
            {
                responseString = responseString.Replace("</anyType>", "");
            }
            // Same unquoted {Table:...} wrapping as the other Marsad lists.
            responseString = "{Table:" + responseString + "}";
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            // Sorted by ID, highest first, into a new list before returning.
            var list = rootObject.Table.OrderByDescending(o => o.ID).ToList();
            return list;
        }
        #endregion






        /// <summary>
        /// Gets the section students.
        /// </summary>
        /// <returns>The section students.</returns>
        /// <param name="crn">Crn.</param>
        /// <param name="termCode">Term code.</param>
        public async Task<RootObject> getSectionStudents(string crn, string termCode)
        {
            // Returns the whole parsed RootObject, or null if parsing yields nothing, rather than
            // only its Table.
            string parameters = "Crn=" + crn + "&TermCode=" + termCode + "&Pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetSectionStudents, parameters);
            responseString = getJSON(responseString);
            var rootObject = JsonConvert.DeserializeObject<RootObject>(responseString);
            return rootObject;
        }

        #region MoamlaetAdareya

        /// <summary>
        /// Gets the user E trans.
        /// </summary>
        /// <returns>The user E trans.</returns>
        public async Task<List<PELDADOR.Models.ETransaction>> GetUserETrans()
        {
            // The default answer: stays an empty list if anything in the try block throws.
            List<PELDADOR.Models.ETransaction> model = new List<PELDADOR.Models.ETransaction>();
            try
            {
                string serviceUrl = ServiceUrls.PELDADORGetUserETrans;
                string parameters = "Pass=" + PASS;
                var responseString = await NetworkService.sharedService().POST2(serviceUrl, parameters);

                var ReturnValue = getJSON(responseString);

                // This service returns a bare JSON array of ETransaction, parsed with no Table
                // wrapper. If parsing yields null, null is returned.
                model = JsonConvert.DeserializeObject<List<PELDADOR.Models.ETransaction>>(ReturnValue);
                return model;

            }
            catch (Exception ex)
            {
                // Exceptions are reported to App Center Crashes and are not rethrown; the caller
                // gets the empty list.
                Crashes.TrackError(ex);
                return model;
            }
        }

        /// <summary>
        /// Gets the E trans details.
        /// </summary>
        /// <returns>The E trans details.</returns>
        /// <param name="DEPT_CODE">Dept code.</param>
        /// <param name="U_YEAR">U year.</param>
        /// <param name="U_NO">U no.</param>
        /// <param name="TRANS_NO">Trans no.</param>
        /// <param name="TABLENAME">Tablename.</param>
        public async Task<PELDADOR.Models.ETransaction> GetETransDetails(string DEPT_CODE, string U_YEAR, string U_NO, string TRANS_NO, string TABLENAME)
        {
            string serviceUrl = ServiceUrls.PELDADORGetETransDetails;
            // Values are appended as given, each after its own key.
            string parameters = "DEPT_CODE=" + DEPT_CODE
                + "&U_YEAR=" + U_YEAR
                + "&U_NO=" + U_NO
                + "&TRANS_NO=" + TRANS_NO
                + "&TABLENAME=" + TABLENAME
                + "&Pass=" + PASS;
            var responseString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            var ReturnValue = getJSON(responseString);
            // Parsed as a bare array; when it is empty a new blank ETransaction is returned
            // instead of null.
            var model = JsonConvert.DeserializeObject<List<PELDADOR.Models.ETransaction>>(ReturnValue);
            if (model.Count == 0)
                return new PELDADOR.Models.ETransaction();
            else
            {
                var obj = model[0];
                // A second request fetches the comment, using the first row's own U_YEAR, U_NO and
                // TRANS_NO together with the caller's TABLENAME. obj and model[0] are the same
                // object, so the comment set on obj is in the returned row.
                var comment = await GetETransComment(model[0].U_YEAR, model[0].U_NO, model[0].TRANS_NO, TABLENAME);
                obj.COMMENT = comment;
                return model[0];
            }
        }

        /// <summary>
        /// Gets the E trans comment.
        /// </summary>
        /// <returns>The E trans comment.</returns>
        /// <param name="U_YEAR">U year.</param>
        /// <param name="U_NO">U no.</param>
        /// <param name="TRANS_NO">Trans no.</param>
        /// <param name="TABLENAME">Tablename.</param>
        async Task<string> GetETransComment(string U_YEAR, string U_NO, string TRANS_NO, string TABLENAME)
        {
            // Private helper used only by GetETransDetails to fill the COMMENT field.
            string serviceUrl = ServiceUrls.PELDADORGetETransComment;
            string parameters = "U_YEAR=" + U_YEAR
                + "&U_NO=" + U_NO
                + "&TRANS_NO=" + TRANS_NO
                + "&TABLENAME=" + TABLENAME
                + "&Pass=" + PASS;

            var dataString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            // Unwraps by cutting at the first "[" instead of calling getJSON. For example <string
            // …>[{"LINE1":"x"}]</string> becomes [{"LINE1":"x"}].
            if (dataString.Contains("["))
            {
                dataString = dataString.Substring(dataString.IndexOf("["));
                dataString = dataString.Replace("</string>", "");
            }
            var ReturnValue = JsonConvert.DeserializeObject<List<PELDADOR.Models.ETransComment>>(dataString);
            // No comment rows gives an empty string; otherwise only the first row's LINE1 is used.
            if (ReturnValue.Count == 0)
            {
                return "";
            }

            return ReturnValue[0].LINE1;
        }

        /// <summary>
        /// Gets the E trans attachments.
        /// </summary>
        /// <returns>The E trans attachments.</returns>
        /// <param name="DEPT_CODE1">Dept code1.</param>
        /// <param name="U_YEAR">U year.</param>
        /// <param name="U_NO">U no.</param>
        /// <param name="TRANS_NO">Trans no.</param>
        /// <param name="TABLENAME">Tablename.</param>
        public async Task<List<PELDADOR.Models.ETransFile>> GetETransAttachments(string DEPT_CODE1, string U_YEAR, string U_NO, string TRANS_NO, string TABLENAME)
        {
            // The department key here is DEPT_CODE1, unlike GetETransDetails, which sends
            // DEPT_CODE.
            string serviceUrl = ServiceUrls.PELDADORGetETransAttachments;
            string parameters = "DEPT_CODE1=" + DEPT_CODE1
                + "&U_YEAR=" + U_YEAR
                + "&U_NO=" + U_NO
                + "&TRANS_NO=" + TRANS_NO
                + "&TABLENAME=" + TABLENAME
                + "&Pass=" + PASS;
            var dataString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            // Unwrapped by cutting at the first "[", as in GetETransComment; the parsed list is
            // returned unchecked.
            if (dataString.Contains("["))
            {
                dataString = dataString.Substring(dataString.IndexOf("["));
                dataString = dataString.Replace("</string>", "");
            }
            var model = JsonConvert.DeserializeObject<List<PELDADOR.Models.ETransFile>>(dataString);
            return model;
        }

        /// <summary>
        /// Gets the E trans procedures.
        /// </summary>
        /// <returns>The E trans procedures.</returns>
        public async Task<List<PELDADOR.Models.ETransProcedure>> GetETransProcedures()
        {
            string serviceUrl = ServiceUrls.PELDADORGetETransProcedures;
            string parameters = "Pass=" + PASS;

            // The reply is unwrapped at its first "[" and parsed as a bare array of procedures.
            var dataString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            if (dataString.Contains("["))
            {
                dataString = dataString.Substring(dataString.IndexOf("["));
                dataString = dataString.Replace("</string>", "");
            }

            var model = JsonConvert.DeserializeObject<List<PELDADOR.Models.ETransProcedure>>(dataString);
            return model;
        }

        /// <summary>
        /// Gets the E trans employees.
        /// </summary>
        /// <returns>The E trans employees.</returns>
        /// <param name="DEPT_CODE1">Dept code1.</param>
        /// <param name="SECT_CODE1">Sect code1.</param>
        public async Task<List<PELDADOR.Models.ETransEmployee>> GetETransEmployees(string DEPT_CODE1, string SECT_CODE1)
        {
            string serviceUrl = ServiceUrls.PELDADORGetETransEmployees;
            // Department and section codes select which employees are listed; they are sent as
            // given.
            string parameters = "DEPT_CODE1=" + DEPT_CODE1
                + "&SECT_CODE1=" + SECT_CODE1
                + "&Pass=" + PASS;

            var dataString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            if (dataString.Contains("["))
            {
                dataString = dataString.Substring(dataString.IndexOf("["));
                dataString = dataString.Replace("</string>", "");
            }

            var model = JsonConvert.DeserializeObject<List<PELDADOR.Models.ETransEmployee>>(dataString);
            return model;
        }

        /// <summary>
        /// Gets the E trans managers.
        /// </summary>
        /// <returns>The E trans managers.</returns>
        /// <param name="DEPT_CODE1">Dept code1.</param>
        public async Task<List<PELDADOR.Models.ETransManager>> GetETransManagers(string DEPT_CODE1)
        {
            string serviceUrl = ServiceUrls.PELDADORGetETransManagers;
            string parameters = "DEPT_CODE1=" + DEPT_CODE1 + "&Pass=" + PASS;

            // Same cut-at-"[" unwrapping; the manager list is returned as parsed.
            var dataString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            if (dataString.Contains("["))
            {
                dataString = dataString.Substring(dataString.IndexOf("["));
                dataString = dataString.Replace("</string>", "");
            }
            var model = JsonConvert.DeserializeObject<List<PELDADOR.Models.ETransManager>>(dataString);
            return model;
        }

        /// <summary>
        /// Gets the managers collegues.
        /// </summary>
        /// <returns>The managers collegues.</returns>
        /// <param name="DEPT_CODE1">Dept code1.</param>
        public async Task<List<PELDADOR.Models.Mangers_AllEmployee>> GetManagers_Collegues(string DEPT_CODE1)
        {
            string serviceUrl = ServiceUrls.KAUETrans_GetManagersCollegues;
            string parameters = "DEPT_CODE1=" + DEPT_CODE1 + "&Pass=" + PASS;
            // Unwrapped the same way as the other e-transaction lists and parsed straight into the
            // return value.
            var dataString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            if (dataString.Contains("["))
            {
                dataString = dataString.Substring(dataString.IndexOf("["));
                dataString = dataString.Replace("</string>", "");
            }
            return JsonConvert.DeserializeObject<List<PELDADOR.Models.Mangers_AllEmployee>>(dataString);
        }

        /// <summary>
        /// Checks the E trans managers.
        /// </summary>
        /// <returns>The E trans managers.</returns>
        /// <param name="DEPT_CODE1">Dept code1.</param>
        public async Task<string> CheckETransManagers(string DEPT_CODE1)
        {
            string serviceUrl = ServiceUrls.PELDADORCheckETransManagers;
            string parameters = "DEPT_CODE1=" + DEPT_CODE1 + "&Pass=" + PASS;
            var dataString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            if (dataString.Contains("["))
            {
                dataString = dataString.Substring(dataString.IndexOf("["));
                dataString = dataString.Replace("</string>", "");
            }
            // The reply is read with MapXML as a "string" element, not parsed as JSON, and
            // returned as text.
            return (string)(MapXML(dataString, "string", typeof(string)));
        }

        /// <summary>
        /// Downloads the E trans att file.
        /// </summary>
        /// <returns>The E trans att file.</returns>
        /// <param name="ATTCH_ID">Attch identifier.</param>
        /// <param name="ATTCH_VERSION">Attch version.</param>
        /// <param name="ATTCH_KND">Attch knd.</param>
        public async Task<string> DownloadETransAttFile(string ATTCH_ID, string ATTCH_VERSION, string ATTCH_KND)
        {
            string serviceUrl = ServiceUrls.PELDADORDownloadMoamlaFile;
            // Each ID is trimmed before sending, so a null argument throws before any request;
            // this body has no Pass field.
            string parameters = "ATTCH_ID=" + ATTCH_ID.Trim()
                + "&ATTCH_VERSION=" + ATTCH_VERSION.Trim()
                + "&ATTCH_KND=" + ATTCH_KND.Trim();
            var dataString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            if (dataString.Contains("["))
            {
                dataString = dataString.Substring(dataString.IndexOf("["));
                dataString = dataString.Replace("</string>", "");
            }
            // As in DownloadCircularsAndDecisionsAttachment, the value comes from MapXML's
            // "base64Binary" element.
            return (string)(MapXML(dataString, "base64Binary", typeof(string)));
        }

        /// <summary>
        /// Dos the E trans known.
        /// </summary>
        /// <returns>The E trans known.</returns>
        /// <param name="U_NO">U no.</param>
        /// <param name="TRANS_NO">Trans no.</param>
        /// <param name="U_YEAR">U year.</param>
        /// <param name="TABLENAME">Tablename.</param>
        public async Task<PELDADOR.Models.ETransActionResult> DoETransKnown(string U_NO, string TRANS_NO, string U_YEAR, string TABLENAME)
        {
            string serviceUrl = ServiceUrls.PELDADORDoETransKnown;
            // Identifies the transaction by U_NO, TRANS_NO, U_YEAR and TABLENAME; no employee ID
            // is added here.
            string parameters = "U_NO=" + U_NO +
                "&TRANS_NO=" + TRANS_NO +
                "&U_YEAR=" + U_YEAR +
                "&TABLENAME=" + TABLENAME
                + "&Pass=" + PASS;
            var dataString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            // The service answers with a two-value array, and these replaces turn it into an
            // object array. Tracing ["1","done"]: the first replace gives
            // [{"ResultID":"1","done"], the second [{"ResultID":"1","ResultMessage":"done"], the
            // third [{"ResultID":"1","ResultMessage":"done"}]. Every comma is rewritten, so a
            // comma inside the message text also gets a ResultMessage key inserted.
            if (dataString.Contains("["))
            {
                dataString = dataString.Substring(dataString.IndexOf("["));
                dataString = dataString.Replace("</string>", "");
                dataString = dataString.Replace("[\"", "[{\"ResultID\":\"");
                dataString = dataString.Replace(",", ",\"ResultMessage\":");
                dataString = dataString.Replace("]", "}]");
            }
            var model = JsonConvert.DeserializeObject<List<PELDADOR.Models.ETransActionResult>>(dataString);
            // An empty list gives a blank ETransActionResult instead of null; otherwise the first
            // entry is returned.
            if (model.Count == 0)
                return new PELDADOR.Models.ETransActionResult();
            return model[0];
        }
        /// <summary>
        /// Dos the E trans reply.
        /// </summary>
        /// <returns>The E trans reply.</returns>
        /// <param name="U_NO">U no.</param>
        /// <param name="TRANS_NO">Trans no.</param>
        /// <param name="U_YEAR">U year.</param>
        /// <param name="TABLENAME">Tablename.</param>
        /// <param name="Procedure_ID">Procedure identifier.</param>
        /// <param name="DEPT_CODE">Dept code.</param>
        /// <param name="Notes">Notes.</param>
        public async Task<PELDADOR.Models.ETransActionResult> DoETransReply(string U_NO, string TRANS_NO, string U_YEAR, string TABLENAME, string Procedure_ID, string DEPT_CODE, string Notes)
        {
            string serviceUrl = ServiceUrls.PELDADORDoETransReply;
            // Procedure_ID, DEPT_CODE and Notes are added to the same transaction keys
            // DoETransKnown uses; values are not encoded.
            string parameters = "U_NO=" + U_NO +
                "&TRANS_NO=" + TRANS_NO +
                "&U_YEAR=" + U_YEAR +
                "&TABLENAME=" + TABLENAME +
                "&Procedure_ID=" + Procedure_ID +
                "&DEPT_CODE=" + DEPT_CODE +
                "&Notes=" + Notes
                + "&Pass=" + PASS;
            var dataString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            // Same array-to-object rewrite as DoETransKnown, so the reply parses into
            // ETransActionResult.
            if (dataString.Contains("["))
            {
                dataString = dataString.Substring(dataString.IndexOf("["));
                dataString = dataString.Replace("</string>", "");
                dataString = dataString.Replace("[\"", "[{\"ResultID\":\"");
                dataString = dataString.Replace(",", ",\"ResultMessage\":");
                dataString = dataString.Replace("]", "}]");
            }
            var model = JsonConvert.DeserializeObject<List<PELDADOR.Models.ETransActionResult>>(dataString);
            if (model.Count == 0)
                return new PELDADOR.Models.ETransActionResult();
            return model[0];
        }

        /// <summary>
        /// Dos the E trans transfer.
        /// </summary>
        /// <returns>The E trans transfer.</returns>
        /// <param name="U_NO">U no.</param>
        /// <param name="TRANS_NO">Trans no.</param>
        /// <param name="U_YEAR">U year.</param>
        /// <param name="TABLENAME">Tablename.</param>
        /// <param name="Procedure_ID">Procedure identifier.</param>
        /// <param name="DEPT_CODE">Dept code.</param>
        /// <param name="EMP_NO">Emp no.</param>
        /// <param name="notes">Notes.</param>
        public async Task<PELDADOR.Models.ETransActionResult> DoETransTransfer(string U_NO, string TRANS_NO, string U_YEAR, string TABLENAME, string Procedure_ID, string DEPT_CODE, string[] EMP_NO, string notes)
        {
            string serviceUrl = ServiceUrls.PELDADORDoETransTransfer;
            // Builds one "&EMP_NO=" pair per array element with the key repeated, for example
            // {"5","7"} gives "&EMP_NO=5&EMP_NO=7". An empty array adds nothing, and a null array
            // throws in the loop.
            string emps = "";
            foreach (var item in EMP_NO)
            {
                emps = emps + "&EMP_NO=" + item;
            }
            // The repeated EMP_NO pairs sit between DEPT_CODE and Notes.
            string parameters = "U_NO=" + U_NO +
                "&TRANS_NO=" + TRANS_NO +
                "&U_YEAR=" + U_YEAR +
                "&TABLENAME=" + TABLENAME +
                "&Procedure_ID=" + Procedure_ID +
                "&DEPT_CODE=" + DEPT_CODE
                + emps +
                "&Notes=" + notes +
                "&Pass=" + PASS;

            var dataString = await NetworkService.sharedService().POST2(serviceUrl, parameters);
            // Same array-to-object rewrite and first-entry result as DoETransKnown and
            // DoETransReply.
            if (dataString.Contains("["))
            {
                dataString = dataString.Substring(dataString.IndexOf("["));
                dataString = dataString.Replace("</string>", "");
                dataString = dataString.Replace("[\"", "[{\"ResultID\":\"");
                dataString = dataString.Replace(",", ",\"ResultMessage\":");
                dataString = dataString.Replace("]", "}]");
            }
            var model = JsonConvert.DeserializeObject<List<PELDADOR.Models.ETransActionResult>>(dataString);
            if (model.Count == 0)
                return new PELDADOR.Models.ETransActionResult();
            return model[0];
        }
        #endregion

    }
}
