/*
 * Wraps the app's calls to a set of remote web services behind one shared instance: sign-in and
 * session checks, device trust, notifications, and clinic booking lookups. Most methods build a
 * form-encoded post string and send it through NetworkService.sharedService().POST2, or LoginJson
 * for the two login paths. They pass the reply through getJSON, deserialize it with
 * Newtonsoft.Json, and hand any exception to ExceptionHandler.ExcCatch, returning null or false
 * instead of throwing. The signed-in identity is stored in UserHelper's shared instance: after the
 * server accepts the credentials, Login and CLogin call GetUserType and fill userID, the user type
 * and the matching employee, doctor or student helper, and Clear resets it. GetUserListOfServices
 * and CheckUserSession read that identity, so their requests carry real values only after a login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CytaRex.Interfaces;
using CytaRex.Models.Common;
using Xamarin.Forms;
using Xamarin.Essentials;
using CytaRex.Helpers;
using CytaRex.Localization;
using CytaRex.Services.Employee;
using CytaRex.Services.Academic.Doctor;
using CytaRex.Services.Academic.Student;

namespace CytaRex.Services.Common
{
    /// <summary>
    /// Derives from BaseHelper, which supplies the unqualified getJSON and PASS members used
    /// throughout.
    /// </summary>
    class UserServices : PELDADOR.Core.Helpers.BaseHelper
    {
        /// <summary>
        /// Created once, eagerly, and handed out by sharedHelper(), so every caller shares
        /// UserDevicesList, SlotList and the subscribers of userTypeChanged.
        /// </summary>
        private static readonly UserServices sharedUserHelper = new UserServices();
        public delegate void UserIDChangedDelegate(int userType);
        /// <summary>
        /// Raised only from the userType setter, with the new value. Clear raises it with -1, while
        /// Login and CLogin write _userType directly and so do not raise it.
        /// </summary>
        public event UserIDChangedDelegate userTypeChanged;
        /// <summary>
        /// Filled by getDevicesForID when the reply is non-empty. An empty reply returns a fresh
        /// list and leaves this cache as it was.
        /// </summary>
        public List<Devices> UserDevicesList { get; set; }
        /// <summary>
        /// Nothing is stored here: reads and writes pass through to UserHelper's shared instance,
        /// so a change made through either class is seen by both.
        /// </summary>
        public string userID { get => UserHelper.sharedHelper().userID; set => UserHelper.sharedHelper().userID = value; }

        public List<SlotTime> SlotList { get; set; }

        /// <summary>
        /// Also forwards to UserHelper. Assigning this accessor skips the change event that the
        /// public userType setter raises.
        /// </summary>
        private int _userType { get => UserHelper.sharedHelper().userType; set => UserHelper.sharedHelper().userType = value; }
        public int userType
        {
            get { return _userType; }
            set
            {
                // The value is stored before subscribers are notified, so a handler that reads
                // userType sees the new value. The null check avoids invoking an event that has no
                // subscribers.
                _userType = value;

                if (userTypeChanged != null)
                {
                    userTypeChanged(_userType);
                }
            }
        }

        public static UserServices sharedHelper()
        {
            return sharedUserHelper;
        }

        /// <summary>
        /// Resets the shared identity to signed-out values. The user type becomes -1 and raises
        /// userTypeChanged, and userID becomes null, which makes CheckUserSession return false
        /// without a network call.
        /// </summary>
        public void Clear()
        {
            try
            {
                userType = -1;
                userID = null;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        /// <summary>
        /// Fetches the devices registered for userName and looks for the current device's ID using
        /// exact, case-sensitive string equality. It returns false when the fetch failed (null
        /// list), when the list is empty, when no entry matches, or when an exception occurs.
        /// </summary>
        public async Task<bool> checkIfDeviceIsTrusted(string userName)
        {
            try
            {
                var devicesList = await getDevicesForID(userName);

                if (devicesList == null)
                    return false;

                var deviceID = DependencyService.Get<IGetDeviceInfo>().GetDeviceID();

                var isTrustedDevice = false;
                // This is a linear scan, and the first matching DeviceID ends it.
                foreach (var device in devicesList)
                {
                    if (device.DeviceID == deviceID)
                    {
                        isTrustedDevice = true;
                        break;
                    }
                }

                return isTrustedDevice;
            }
            catch (Exception e) 
            {
                ExceptionHandler.ExcCatch(e);
                return false;
            }
        }


        /// <summary>
        /// The parameter userID hides the userID property, so the name posted is the argument and
        /// not the signed-in user. Three results are possible: the deserialized list, also cached
        /// in UserDevicesList; an empty list when getJSON yields null or empty; or null on
        /// exception. checkIfDeviceIsTrusted treats that null as untrusted.
        /// </summary>
        public async Task<List<Devices>> getDevicesForID(string userID){
            try {
                var postData = "UName=" + userID + "&Pass=SERVICE_PASSWORD";
                var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORLoadUserDevices, postData, CancellationToken.None);

                result = getJSON(result);

                if (string.IsNullOrEmpty(result))
                {
                    return new List<Devices>();
                }

                UserDevicesList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Devices>>(result);

                return UserDevicesList;
            }
            catch (Exception e) 
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }

        /// <summary>
        /// Sends the credentials through LoginJson and turns the reply into a dictionary keyed by
        /// success with a message as value. A reply containing neither "true" nor "false" leaves
        /// the dictionary empty. Any exception, including one from GetUserType's result parsing,
        /// returns null instead of a dictionary.
        /// </summary>
        public async Task<Dictionary<bool, string>> Login(string userName, string password, string deviceId, string deviceName, bool remember)
        {
            try
            {
                var loginModel = new Login();
                loginModel.pass = PASS;
                loginModel.user = userName;
                loginModel.DeviceID = DependencyService.Get<IGetDeviceInfo>().GetDeviceID();
                loginModel.DeviceName = DeviceInfo.Name;
                loginModel.DeviceLocation = "";
                loginModel.userpass = password;
                loginModel.AppVersion = VersionTracking.CurrentBuild;

                Dictionary<string, string> returnDic = null;
                Dictionary<bool, string> returnResult = new Dictionary<bool, string>();

                var result = await NetworkService.sharedService().LoginJson(ServiceUrls.PELDADORLogin, loginModel);
                // A switch on a string matches the empty string and null as separate cases, so an
                // empty reply reports NetworkError while a null reply reports GeneralError.
                switch (result)
                {
                    case "":
                        returnResult.Add(false, ErrorMessages.NetworkError);		
                        break;
                    case null:
                        returnResult.Add(false, ErrorMessages.GeneralError);
                        break;
                    default:
                        // "true" is tested before "false", so a reply containing both words counts
                        // as a success.
                        if (result.Contains("true"))
                        {  
                            returnDic = await GetUserType(userName);
                            // GetUserType adds UserType and userName together, so when UserType is
                            // present the userName lookup below cannot miss. A null result, or an
                            // empty dictionary from a reply that was not two items, goes to the
                            // else branch.
                            if (returnDic != null && returnDic.ContainsKey("UserType"))
                            {
                                // int.Parse throws on a non-numeric type. The outer catch then
                                // makes Login return null.
                                int user_type = int.Parse(returnDic["UserType"]);
                                string UserName = returnDic["userName"];

                                // A doctor is registered both as an employee and as a doctor, and
                                // Employee and CompanyEmployee share the employee branch. Any
                                // other type fills no role helper but still gets userID and the
                                // user type below.
                                switch ((PELDADOR.Enums.UserType)user_type)
                                {
                                    case PELDADOR.Enums.UserType.Doctor:
                                        EmployeeServ.sharedHelper().employeeID = userName;
                                        EmployeeServ.sharedHelper().employeeName = UserName;
                                        DoctorServ.sharedHelper().docID = userName;
                                        DoctorServ.sharedHelper().docName = UserName;
                                        break;
                                    case PELDADOR.Enums.UserType.Employee:
                                    case PELDADOR.Enums.UserType.CompanyEmployee:
                                        EmployeeServ.sharedHelper().employeeID = userName;
                                        EmployeeServ.sharedHelper().employeeName = UserName;
                                        break;
                                    case PELDADOR.Enums.UserType.Student:
                                        StudentServ.sharedHelper().stdID = userName;
                                        StudentServ.sharedHelper().studentName = UserName;
                                        break;
                                }
                                userID = userName;
                                returnResult.Add(true, "");
                                // Written through _userType rather than userType, so
                                // userTypeChanged does not fire on a successful login.
                                _userType = user_type;
                            }
                            else
                            {
                                // The server accepted the credentials but no user type came back,
                                // so the cookies from that exchange are emptied while the login is
                                // reported as failed.
                                NetworkService.sharedService().emptyCookies();
                                returnResult.Add(false, ErrorMessages.ServerError);
                            }
                        }
                        else if (result.Contains("false"))
                        {
                            NetworkService.sharedService().emptyCookies();
                            returnResult.Add(false, Messages.IncorrectCredentials);
                        }
                        break;
                }
                return returnResult;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }

        /// <summary>
        /// Variant login against a separate endpoint, using a CLoginModel that carries userName and
        /// password plus userLogin. After success, GetUserType and the stored identity use
        /// userLogin, not userName. Unlike Login, empty and null replies both map to GeneralError,
        /// and a missing user type gives GeneralError rather than ServerError.
        /// </summary>
        public async Task<Dictionary<bool, string>> CLogin(string userName, string password, string userLogin, bool remember)
        {
            try
            {
                Dictionary<bool, string> returnResult = new Dictionary<bool, string>();
                var loginModel = new CLoginModel();
                loginModel.UserID = userName;
                loginModel.UserPass = password;
                loginModel.UserLogin = userLogin;
                loginModel.Pass = "CLOGIN_SERVICE_PASSWORD";


                // Resolving an absolute path against the login URL keeps only its scheme, host and
                // port and replaces the whole path with the CLogin endpoint.
                var result = await NetworkService.sharedService().LoginJson(new Uri(new Uri(ServiceUrls.PELDADORLogin), "/WS/CMS.asmx/CLogin").AbsoluteUri, loginModel);
                Dictionary<string, string> returnDic = null;


                // A reply that is neither empty nor null but contains neither "true" nor "false"
                // falls through both branches below and leaves returnResult empty.
                if (result == "" || result == null)
                {
                    returnResult.Add(false, ErrorMessages.GeneralError);
                }
                else
                {
                    if (result.Contains("true"))
                    {
                        // From here on, the account is identified by userLogin: the role helpers
                        // and userID receive it.
                        userName = userLogin;
                        returnDic = await GetUserType(userName);
                        if (returnDic != null && returnDic.ContainsKey("UserType"))
                        {
                            int user_type = int.Parse(returnDic["UserType"]);
                            string UserName = returnDic["userName"];

                            switch ((PELDADOR.Enums.UserType)user_type)
                            {
                                case PELDADOR.Enums.UserType.Doctor:
                                    EmployeeServ.sharedHelper().employeeID = userName;
                                    EmployeeServ.sharedHelper().employeeName = UserName;
                                    DoctorServ.sharedHelper().docID = userName;
                                    DoctorServ.sharedHelper().docName = UserName;
                                    break;
                                case PELDADOR.Enums.UserType.Employee:
                                case PELDADOR.Enums.UserType.CompanyEmployee:
                                    EmployeeServ.sharedHelper().employeeID = userName;
                                    EmployeeServ.sharedHelper().employeeName = UserName;
                                    break;
                                case PELDADOR.Enums.UserType.Student:
                                    StudentServ.sharedHelper().stdID = userName;
                                    StudentServ.sharedHelper().studentName = UserName;
                                    break;
                            }
                            userID = userName;
                            returnResult.Add(true, "");
                            _userType = user_type;
                        }
                        else
                        {
                            NetworkService.sharedService().emptyCookies();
                            returnResult.Add(false, ErrorMessages.GeneralError);
                        }
                    }
                    else if (result.Contains("false"))
                    {
                        NetworkService.sharedService().emptyCookies();      
                        returnResult.Add(false, Messages.IncorrectCredentials);
                    }
                }

                return returnResult;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }
        /// <summary>
        /// Asks the server whether the stored userID still has a session. The request is skipped,
        /// returning false, when userID is null, empty or the "No Result" sentinel. The reply is
        /// lower-cased before the check, so "True" counts. There is no try/catch here, so
        /// exceptions from POST2 reach the caller.
        /// </summary>
        public async Task<bool> CheckUserSession()
        {
            if (userID != null && userID != "" && userID != "No Result")
            {
                var postData = "user_id=" + userID + "&pass=SERVICE_PASSWORD";

                var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORCheckUserSession, postData, CancellationToken.None);
                if (result.ToLower().Contains("true")) return true;
                else return false;
            }
            else return false;
        }

        /// <summary>
        /// Expects the reply to be a JSON array of exactly two strings: the type, then the display
        /// name. It returns null for a null, empty or "No Result" reply, an empty dictionary for an
        /// array of any other length, and null on exception.
        /// </summary>
        public async Task<Dictionary<string, string>> GetUserType(string userName)
        {
            try
            {

                Dictionary<string, string> resultDictionary = new Dictionary<string, string>();
                var postData = "UserID=" + userName + "&Pass=SERVICE_PASSWORD";
                // The token passed to POST2 is set to cancel after 15000 ms (15 seconds). Every
                // other request in this class passes CancellationToken.None.
                var cts = new CancellationTokenSource();
                cts.CancelAfter(15000);

                var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetUserType, postData, cts.Token);

                var user = getJSON(result);
                if (user != "No Result" && user != null && user != "")
                {
                    string[] list = Newtonsoft.Json.JsonConvert.DeserializeObject<string[]>(user);
                    if (list.Length == 2)
                    {
                        var x = list[0];
                        var y = list[1];
                        // Flattens the name onto one line: line breaks are removed, then runs of
                        // two or more spaces become one. For "A  \r\n B" the removals give "A   B"
                        // and the regex gives "A B". A break with no spaces around it joins the
                        // words, so "A\nB" becomes "AB".
                        y = y.Replace("\n", "");
                        y = y.Replace("\r", "");
                        System.Text.RegularExpressions.RegexOptions options = System.Text.RegularExpressions.RegexOptions.None;
                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[ ]{2,}", options);
                        y = regex.Replace(y, " ");
                        resultDictionary.Add("UserType", x);
                        resultDictionary.Add("userName", y);
                    }
                    return resultDictionary;
                }
                else return null;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }

        }

        /// <summary>
        /// Registers deviceID with its deviceName under userName. It returns true whenever POST2
        /// completes, without reading the reply, and false only when an exception was caught.
        /// </summary>
        public async Task<bool> AddDevice(string userName, string deviceName, string deviceID)
        {
            try
            {
                var postData = "UID=" + userName + "&DevD=" + deviceID + "&DName=" + deviceName + "&Pass=SERVICE_PASSWORD";
                await NetworkService.sharedService().POST2(ServiceUrls.PELDADORReserveUserDevice, postData, CancellationToken.None);
                return true;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return false;
            }
        }

        /// <summary>
        /// Removes a device by its ID alone. It returns true or false on the same terms as
        /// AddDevice.
        /// </summary>
        public async Task<bool> revokeDevice(string deviceID)
        {
            try
            {
                var postData = "DevD=" + deviceID + "&Pass=SERVICE_PASSWORD";
                await NetworkService.sharedService().POST2(ServiceUrls.PELDADORRevokeUserDevice, postData, CancellationToken.None);
                return true;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return false;
            }
        }

        /// <summary>
        /// Posts the signed-in userID and the numeric user type, for example
        /// "user_id=u1&amp;user_type=2&amp;pass=...". After Clear, the type sent is -1. An empty or
        /// "No Result" reply returns an empty collection, while an exception returns null, so
        /// callers can tell "none" from "failed".
        /// </summary>
        public async Task<System.Collections.ObjectModel.ObservableCollection<Service>> GetUserListOfServices()
        {
            try
            {
                string userListOfServices = "user_id=" + userID + "&user_type=" + userType + "&pass=SERVICE_PASSWORD";

                var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORUserListOfServices, userListOfServices, CancellationToken.None);
                result = getJSON(result);
                if (!string.IsNullOrEmpty(result) && result != "No Result")
                {
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<Service>>(result);
                }

                else return new System.Collections.ObjectModel.ObservableCollection<Service>();
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }

        /// <summary>
        /// Fetches the notification log filtered by FLAG. Nothing is checked before deserializing,
        /// so a reply that does not deserialize ends in the catch and returns null.
        /// </summary>
        public async Task<System.Collections.ObjectModel.ObservableCollection<NotificationCenterModel>> GetNotificationCenter(string FLAG)
        {
            try
            {
                var uri = ServiceUrls.PELDADORNotificationCenterLog;

                var postData = "Flag=" + FLAG + "&Pass=SERVICE_PASSWORD";

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<NotificationCenterModel>>(result);
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }

        /// <summary>
        /// Returns true once POST2 completes; the reply is not examined.
        /// </summary>
        public async Task<bool> UpdateNotificationStatus(int notificationid)
        {
            try
            {
                var uri = ServiceUrls.PELDADORUpdateNotificationStatus;

                var postData = "NotificationID=" + notificationid + "&Pass=SERVICE_PASSWORD";

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);

                return true;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return false;
            }
        }

        /// <summary>
        /// Uses the same endpoint and post data as GetNotificationCenter but reads the reply as
        /// UnReadcount items. Unlike that method, it returns null for a "No Result", empty or null
        /// reply before deserializing.
        /// </summary>
        public async Task<System.Collections.ObjectModel.ObservableCollection<UnReadcount>> GetUnReadcount(string FLAG)
        {
            try
            {
                var uri = ServiceUrls.PELDADORNotificationCenterLog;

                var postData = "Flag=" + FLAG + "&Pass=SERVICE_PASSWORD";

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);
                if (result != "No Result" && result != "" && result != null)
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.ObjectModel.ObservableCollection<UnReadcount>>(result);
                else return null;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }

        /// <summary>
        /// Scans text for http or https links and returns the last match, or null when there is
        /// none. The loop overwrites link at each match, so for text holding two links the second
        /// one is returned. The character class for the path includes a space, so a match can run
        /// across spaces.
        /// </summary>
        public async Task<string> GetHyperlink(string text)
        {
            try
            {
                string pattern = @"http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?";
                // Instantiate the regular expression object.
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
                string link = null;
                foreach (System.Text.RegularExpressions.Match match1 in regex.Matches(text))
                {
                    link = match1.Value;
                }
                return link;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }   
        
        /// <summary>
        /// Fetches the notification templates. Nothing is checked before deserializing, so a reply
        /// that does not deserialize ends in the catch and returns null.
        /// </summary>
        public async Task<List<NotificationSettings>> GetNotificationsTemplates()
        {
            try
            {
                var uri = ServiceUrls.PELDADORTypeOfNotification;

                var postData = "Pass=SERVICE_PASSWORD";

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);
                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<NotificationSettings>>(result);
            }
            catch (Exception e) 
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }

        /// <summary>
        /// Sends a template's block flag. A bool concatenates as "True" or "False", so templateId 7
        /// with true posts "TemplateID=7&amp;BlockStatus=True&amp;Pass=...". Exceptions go to
        /// ExcCatch and are not reported to the caller.
        /// </summary>
        public async Task UpdataTemplateStatus(int templateId, bool userBlockStatus)
        {
            try
            {
                var uri = ServiceUrls.PELDADORUpdateTemplateStatus;
                var postData = "TemplateID=" + templateId + "&BlockStatus=" + userBlockStatus + "&Pass=SERVICE_PASSWORD";

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
            }
            catch (Exception e) 
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        /// <summary>
        /// The sentinel check reads the raw reply, while the text that is parsed is json from
        /// getJSON.
        /// </summary>
        public async Task<List<VisitsData>> GetPatientVisits(int Id, bool Arabic)
        {
            try {
            var uri = ServiceUrls.PELDADORPationtVisits;

            var postData = "&WSPass=SERVICE_PASSWORD&ID=" + Id + "&IsArabic=" + Arabic;

            var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
            var json = getJSON(result);

            if (result != "No Result" && result != null && result != "") {
                var res = Newtonsoft.Json.JsonConvert.DeserializeObject<List<VisitsData>>(json);
                // Reverses the list in place, so the item the server sent last comes first. The
                // null-conditional covers a reply that deserializes to null.
                res?.Reverse();
                return res;
            }
            else return null;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }

        /// <summary>
        /// Returns the deserialized Queue list as received, with no sentinel check and no
        /// reordering. A reply that fails to deserialize gives null.
        /// </summary>
        public async Task<List<Queue>> GetPatientQueue(int Id, bool Arabic)
        {
            try
            {
                var uri = ServiceUrls.PELDADORPatientQueue;

                var postData = "&WSPass=SERVICE_PASSWORD&ID=" + Id + "&IsArabic=" + Arabic;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);

                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<Queue>>(result);
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }

        /// <summary>
        /// Same request shape and result handling as GetPatientQueue, sent to a different endpoint.
        /// </summary>
        public async Task<List<Queue>> AllPatientQueue(int Id, bool Arabic)
        {
            try
            {
                var uri = ServiceUrls.PELDADORAllPatientQueue;

                var postData = "&WSPass=SERVICE_PASSWORD&ID=" + Id + "&IsArabic=" + Arabic;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);

                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<Queue>>(result);
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }

        /// <summary>
        /// Returns null for a "No Result", empty or null reply. Otherwise it prepends a placeholder
        /// with Key 0, so a reply of three departments yields four entries and the real ones start
        /// at index 1.
        /// </summary>
        public async Task<List<CDepartment>> GetClinicDept(bool IsArabic)
        {
            try {
                var uri = ServiceUrls.PELDADORClinicDept;

                var postData = "WSPass=SERVICE_PASSWORD&IsArabic=" + IsArabic + "";

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                var ClinicDept = getJSON(result);

                if (ClinicDept != "No Result" && ClinicDept != "" && ClinicDept != null)
                {
                    var ClinicDeptList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<CDepartment>>(ClinicDept);
                    var SelectClinicItem = new CDepartment();
                    SelectClinicItem.Value = "اختر العيادة :";
                    SelectClinicItem.Key = 0;
                    ClinicDeptList.Insert(0, SelectClinicItem);
                    return ClinicDeptList;
                }
                else return null;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null; 
            }
        }

        /// <summary>
        /// Prepends a placeholder doctor with every ID set to 0 and an empty ServiceName. There is
        /// no sentinel check: a reply that deserializes to null makes Insert throw, and the catch
        /// returns null.
        /// </summary>
        public async Task<List<CDoctors>> GetClinicDoctors(int DepID, bool IsArabic)
        {
            try {
                var uri = ServiceUrls.PELDADORGetServiceProviders;

                var postData = "WSPass=SERVICE_PASSWORD&DepID=" + DepID + "&IsArabic=" + IsArabic;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);

                var ClinicDept = Newtonsoft.Json.JsonConvert.DeserializeObject<List<CDoctors>>(result);
                var SelectClinicItem = new CDoctors();
                SelectClinicItem.ServiceProviderID = 0;
                SelectClinicItem.ServiceProviderName = "اختر الدكتور :";
                SelectClinicItem.ServiceName = "";
                SelectClinicItem.FKOrganization = 0;
                SelectClinicItem.ServiceID = 0;
                ClinicDept.Insert(0, SelectClinicItem);
                return ClinicDept;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null; 
            }
        }

        /// <summary>
        /// Returns the deserialized available dates for DrID in the given Month, Year and DepID.
        /// The values are posted as passed, and the list is not post-processed.
        /// </summary>
        public async Task<List<CAvailableDates>> GetDoctorSch(int DrID, int Month, int Year, int DepID)
        {
            try {
                var uri = ServiceUrls.PELDADORClinicSchedule;

                var postData = "WSPass=SERVICE_PASSWORD&DrID=" + DrID + "&Month=" + Month + "&Year=" + Year + "&DepID=" + DepID;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);

                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<CAvailableDates>>(result); 
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null; 
            }
        }

        /// <summary>
        /// Returns null only when getJSON yields the literal text "null". Otherwise each FullName
        /// has its whitespace runs collapsed to one space and is trimmed, so " Ab \t Cd " becomes
        /// "Ab Cd", and a placeholder with PatientID 0 is put first. Any exception inside, such as
        /// from a null FullName, makes the call return null.
        /// </summary>
        public async Task<List<AllowedPatient>> GetAllowedPatient(int DrID , string InDate, bool IsArabic)
        {
            try {
                var uri = ServiceUrls.PELDADORAllowedPatient;

                var postData = "WSPass=SERVICE_PASSWORD&DrID=" + DrID + "&InDate=" + InDate + "&IsArabic=" + IsArabic;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);

                if (result != "null")
                {

                    var AllowedPatientList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<AllowedPatient>>(result);
                    foreach (AllowedPatient item in AllowedPatientList)
                    {
                        item.FullName = System.Text.RegularExpressions.Regex.Replace(item.FullName, @"\s+", " ").Trim();
                    }
                    var allowedPatientItem = new AllowedPatient();
                    allowedPatientItem.PatientID = 0;
                    allowedPatientItem.FullName = "اختر المريض :";
                    AllowedPatientList.Insert(0, allowedPatientItem);
                    return AllowedPatientList;
                }
                else return null;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null; 
            }
        }

        /// <summary>
        /// Returns getJSON's text unparsed, so the caller must interpret it.
        /// </summary>
        public async Task<String> GetQueueType(int DrID, int DepID ,string InDate, bool IsArabic)
        {
            try {
                var uri = ServiceUrls.PELDADORQueueType;

                var postData = "WSPass=SERVICE_PASSWORD&DrID=" + DrID + "&DepID=" + DepID + "&InDate=" + InDate + "&IsArabic=" + IsArabic;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);

                return result;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null; 
            }
        }

        /// <summary>
        /// Returns the deserialized Walkin list for the doctor, date and department, with no
        /// filtering or placeholder.
        /// </summary>
        public async Task<List<Walkin>> GetWalkinTime(int DrID, string InDate, int DepID, bool IsArabic)
        {
            try {
                var uri = ServiceUrls.PELDADORWalkinAvailability;

                var postData = "WSPass=SERVICE_PASSWORD&DrID=" + DrID + "&InDate=" + InDate + "&DepID=" + DepID + "&IsArabic=" + IsArabic;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);

                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<Walkin>>(result);
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null; 
            }
        }

        /// <summary>
        /// Posts the patient and queue IDs and deserializes a single WalkinReservation object from
        /// the reply. It returns null on exception.
        /// </summary>
        public async Task<WalkinReservation> ResevWalkinResponse(int PaitentID, int QueuID)
        {
            try
            {
                var uri = ServiceUrls.PELDADORReserveWakIn;

                var postData = "WSPass=SERVICE_PASSWORD&PaitentID=" + PaitentID + "&QueuID=" + QueuID;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);

                return Newtonsoft.Json.JsonConvert.DeserializeObject<WalkinReservation>(result);
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null; 
            }
        }

        /// <summary>
        /// The reply is a JSON array of arrays. The loops flatten it in order and keep only slots
        /// whose Status is true, so [[a(true), b(false)], [c(true)]] becomes [placeholder, a, c].
        /// The placeholder is inserted after filtering, with Status true. A reply that deserializes
        /// to null makes the foreach throw, and the catch returns null.
        /// </summary>
        public async Task<List<SlotTime>> GetSlotTime(int DrID, string InDate, int DepID, bool IsArabic)
        {
            try
            {
                var uri = ServiceUrls.PELDADORSlotAvailability;

                var postData = "WSPass=SERVICE_PASSWORD&DrID=" + DrID + "&InDate=" + InDate + "&DepID=" + DepID + "&IsArabic=" + IsArabic;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);

                List<List<SlotTime>> resultList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<List<SlotTime>>>(result);
                List<SlotTime> resultOnlyAvailable = new List<SlotTime>();

                foreach (List<SlotTime> item in resultList)
                {
                    foreach (SlotTime subitem in item)
                    {
                        if (subitem.Status == true)
                        {
                            resultOnlyAvailable.Add(subitem);
                        }

                    }
                }

                SlotTime SelectTemItem = new SlotTime();
                SelectTemItem.From = " اختر الوقت :";
                SelectTemItem.Status = true;
                resultOnlyAvailable.Insert(0, SelectTemItem);

                return resultOnlyAvailable;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null;
            }
        }
        /// <summary>
        /// Posts the patient, slot number and queue ID and deserializes a single SlotReservation
        /// object from the reply.
        /// </summary>
        public async Task<SlotReservation> ResevSlotResponse(int PaitentID , int SlotNo ,int QueuID)
        {
            try {

                var uri = ServiceUrls.PELDADORReserveSlot;

                var postData = "WSPass=SERVICE_PASSWORD&PaitentID=" + PaitentID + "&SlotNo=" + SlotNo + "&QueuID=" + QueuID;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);

                return Newtonsoft.Json.JsonConvert.DeserializeObject<SlotReservation>(result);
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null; 
            }
        }

        /// <summary>
        /// Posts the queue ID, patient ID and language flag to the KAUQWaite URL and returns the
        /// deserialized Qwaiting list, or null on exception.
        /// </summary>
        public async Task<List<Qwaiting>> Qwaiting(int Queuid, int Id, bool Arabic)
        {
            try {
                var uri = ServiceUrls.KAUQWaite;

                var postData = "&WSPass=SERVICE_PASSWORD&QueuID=" + Queuid + "&ID=" + Id + "&IsArabic=" + Arabic;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);

                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<Qwaiting>>(result);
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null; 
            }
        }

        /// <summary>
        /// Only the language flag is posted, and the PSub items come back exactly as deserialized.
        /// </summary>
        public async Task<List<PSub>> GetPatientSub(bool Arabic)
        {
            try {
                var uri = ServiceUrls.PELDADORPatientSub;

                var postData = "&WSPass=SERVICE_PASSWORD&IsArabic=" + Arabic;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);

                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<PSub>>(result);
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return null; 
            }
        }

        /// <summary>
        /// Requests patient info with PID fixed at -1 and IsArabic fixed at True, and reports only
        /// whether the reply holds at least one UserFile. "[]" gives a count of 0 and therefore
        /// false, a JSON null gives false, and a reply that fails to deserialize is caught and also
        /// gives false.
        /// </summary>
        public async Task<bool> CPatientInfo()
        {
            try {
                var uri = ServiceUrls.PELDADORPatientInfo;

                var postData = "WSPass=SERVICE_PASSWORD&PID=" + -1 + "&IsArabic=" + true;

                var result = await NetworkService.sharedService().POST2(uri, postData, CancellationToken.None);
                result = getJSON(result);
                string json = result;
                var response = Newtonsoft.Json.JsonConvert.DeserializeObject<List<UserFile>>(json);
                if (response == null || response.Count == 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return false; 
            }
        }
    }
}
