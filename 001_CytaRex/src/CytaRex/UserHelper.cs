/*
 * Keeps the signed-in user's id and type in one process-wide instance and wraps the server calls
 * the app makes for that user. Most methods build a form-encoded argument string, send it with
 * NetworkService's POST2, pass the reply through the base class's getJSON and deserialize it with
 * Json.NET. A few replies are unwrapped with MapXML and split on commas instead. The two Login
 * overloads check credentials, fetch the user's type and name, copy them into the employee, doctor
 * or student helper instances, and set userType, which raises userTypeChanged. Later calls such as
 * GetUserListOfServices, addDevice and CheckUserSession read the userID and userType a successful
 * login leaves behind, so they expect a login to have run first.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using PELDADOR.Core.Helpers;
using CytaRex.Helpers;
using PELDADOR.Models;
using PELDADOR.Helpers;
using Microsoft.AppCenter.Crashes;
using CytaRex.Interfaces;
using CytaRex.Localization;
using CytaRex.Models;
using CytaRex.ViewModels;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using Xamarin.Forms;

namespace CytaRex
{
    /// <summary>
    /// Normally reached through sharedHelper(), so the public fields below act as app-wide login
    /// state read and written from other classes.
    /// </summary>
    public class UserHelper : BaseHelper
    {
        /// <summary>
        /// Stays empty until a Login succeeds; CheckUserSession does nothing while it is null or
        /// empty.
        /// </summary>
        public string userID = "";
        /// <summary>
        /// Replaced with a new HomeViewModel each time configureApplicationUser completes a login.
        /// </summary>
        public CytaRex.ViewModels.HomeViewModel homeViewModel;
        /// <summary>
        /// Overwritten by getDevicesForID only when the server returns a non-empty reply; an empty
        /// reply leaves the previous list here.
        /// </summary>
        public List<Table> registeredDevices;
        /// <summary>
        /// Static, so every instance shares it; configureApplicationUser passes it to
        /// HomeViewModel, and CheckUserSession falls back to it when no defaults are given.
        /// </summary>
        public static IDefaultsInterface sharedInterface;

        /// <summary>
        /// Handlers receive the new userType value, not a user id.
        /// </summary>
        public delegate void UserIDChangedDelegate(int userType);

        public event UserIDChangedDelegate userTypeChanged;

        /// <summary>
        /// -1 means no login has set a type yet; GetUserListOfServices sends it as is in that case.
        /// </summary>
        private int _userType = -1;

        /// <summary>
        /// Created once when the class is first used and returned by sharedHelper(); the public
        /// constructor can still make separate instances with their own state.
        /// </summary>
        private static readonly UserHelper sharedUserHelper     = new UserHelper();
        private NetworkService              networkService;

        public UserHelper()
        {
            networkService = NetworkService.sharedService();
        }

        /// <summary>
        /// PASS is sent as the pass field of the device-based Login overload.
        /// </summary>
        public const string PASS    = "YOUR_SERVICE_PASS";
        public const string WSPASS  = "YOUR_WS_PASS";
        public const string SuperID = "YOUR_SUPER_ID";

        /// <summary>
        /// The setter stores the value before raising the event, so a handler that reads userType
        /// on this instance sees the new value; it fires on every assignment, even when the value
        /// does not change.
        /// </summary>
        public int userType
        {
            get { return _userType; }
            set
            {
                _userType = value;
                // With no subscribers the event is null and no call is made.
                if (userTypeChanged != null)
                {
                    userTypeChanged(_userType);
                }
            }
        }

        public static UserHelper sharedHelper()
        {
            return sharedUserHelper;
        }

        /// <summary>
        /// Returns null when getJSON yields "No Result", an empty dictionary when the array does
        /// not hold exactly two items, and otherwise the keys "UserType" and "userName". Both Login
        /// overloads treat null or a missing "UserType" key as a network error.
        /// </summary>
        public async Task<Dictionary<string, string>> GetUserType(string userTypeId)
        {
            var resultDictionary = new Dictionary<string, string>();
            var arguments = "UserID=" + userTypeId + "&Pass=YOUR_SERVICE_PASS";
            var cancellationTokenSource = new CancellationTokenSource();
            // The token cancels after 15000 ms; this is the only request in the class sent with a
            // cancellation token.
            cancellationTokenSource.CancelAfter(15000);
            var json = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORGetUserType, arguments,
                cancellationTokenSource.Token);
            json = getJSON(json);
            if (json != "No Result")
            {
                var jsonArray = JsonConvert.DeserializeObject<string[]>(json);
                // Element 0 is taken as the type and element 1 as the name; any other length skips
                // both keys.
                if (jsonArray.Length == 2)
                {
                    var type = jsonArray[0];
                    var name = jsonArray[1];
                    // Line breaks are removed, not replaced, so "A\r\n  B" becomes "A  B" and the
                    // regex below turns it into "A B".
                    name = name.Replace("\n", "");
                    name = name.Replace("\r", "");
                    RegexOptions options = RegexOptions.None;
                    // Only runs of two or more plain spaces collapse to one; tabs and single
                    // spaces are untouched.
                    Regex regex          = new Regex("[ ]{2,}", options);
                    name = regex.Replace(name, " ");
                    resultDictionary.Add("UserType", type);
                    resultDictionary.Add("userName", name);
                }

                return resultDictionary;
            }

            return null;
        }

        /// <summary>
        /// The bool is concatenated with its ToString form, so the server receives "True" or
        /// "False"; the same holds for every IsArabic argument below.
        /// </summary>
        public async Task<List<VisitsData>> GetPatientVisits(int Id, Boolean Arabic)
        {
            var FUrl    = ServiceUrls.PELDADORPationtVisits;
            var Arguemt = "&WSPass=YOUR_SERVICE_PASS&ID=" + Id + "&IsArabic=" + Arabic + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            var Visits  = JsonConvert.DeserializeObject<List<VisitsData>>(getJSON(json));
            return Visits;
        }

        /// <summary>
        /// Same request shape as GetPatientVisits, sent to the patient-queue endpoint and read as a
        /// list of Queue.
        /// </summary>
        public async Task<List<Queue>> GetPatientQueue(int Id, Boolean Arabic)
        {
            var FUrl    = ServiceUrls.PELDADORPatientQueue;
            var Arguemt = "&WSPass=YOUR_SERVICE_PASS&ID=" + Id + "&IsArabic=" + Arabic + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            var Queue   = JsonConvert.DeserializeObject<List<Queue>>(getJSON(json));
            return Queue;
        }

        /// <summary>
        /// Identical arguments to GetPatientQueue but a different endpoint; both deserialize into
        /// List&lt;Queue&gt;.
        /// </summary>
        public async Task<List<Queue>> AllPatientQueue(int Id, Boolean Arabic)
        {
            var FUrl    = ServiceUrls.PELDADORAllPatientQueue;
            var Arguemt = "&WSPass=YOUR_SERVICE_PASS&ID=" + Id + "&IsArabic=" + Arabic + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            var Queue   = JsonConvert.DeserializeObject<List<Queue>>(getJSON(json));
            return Queue;
        }

        /// <summary>
        /// Arabic is the default unless the caller passes false.
        /// </summary>
        public async Task<List<CDepartment>> GetClinicDept(bool IsArabic = true)
        {
            var FUrl    = ServiceUrls.PELDADORClinicDept;
            var Arguemt = "WSPass=YOUR_SERVICE_PASS&IsArabic=" + IsArabic + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<List<CDepartment>>(getJSON(json));
        }

        /// <summary>
        /// DepID limits the providers returned to one department.
        /// </summary>
        public async Task<List<CDoctors>> GetClinicDoctors(int DepID, Boolean IsArabic = true)
        {
            var FUrl    = ServiceUrls.PELDADORGetServiceProviders;
            var Arguemt = "WSPass=YOUR_SERVICE_PASS&DepID=" + DepID + "&IsArabic=" + IsArabic + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<List<CDoctors>>(getJSON(json));
        }

        /// <summary>
        /// Month and Year are sent as plain integers, so the caller chooses their numbering.
        /// </summary>
        public async Task<List<CAvailableDates>> GetDoctorSch(int DrID, int Month, int Year, int DepID)
        {
            var FUrl    = ServiceUrls.PELDADORClinicSchedule;
            var Arguemt = "WSPass=YOUR_SERVICE_PASS&DrID=" + DrID + "&Month=" + Month + "&Year=" + Year + "&DepID=" + DepID;
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<List<CAvailableDates>>(getJSON(json));
        }

        /// <summary>
        /// InDate is appended exactly as the caller formats it, with no escaping.
        /// </summary>
        public async Task<List<AllowedPatient>> GetAllowedPatient(int DrID, string InDate, bool IsArabic = true)
        {
            var FUrl    = ServiceUrls.PELDADORAllowedPatient;
            var Arguemt = "WSPass=YOUR_SERVICE_PASS&DrID=" + DrID + "&InDate=" + InDate + "&IsArabic=" + IsArabic + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<List<AllowedPatient>>(getJSON(json));
        }

        /// <summary>
        /// Returns the getJSON text without deserializing it, so the caller interprets the queue
        /// type string.
        /// </summary>
        public async Task<string> GetQueueType(int DrID, int DepID, string InDate, bool IsArabic = true)
        {
            var FUrl    = ServiceUrls.PELDADORQueueType;
            var Arguemt = "WSPass=YOUR_SERVICE_PASS&DrID=" + DrID + "&DepID=" + DepID + "&InDate=" + InDate + "&IsArabic=" + IsArabic + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return getJSON(json);
        }

        /// <summary>
        /// Same arguments as GetSlotTime against the walk-in availability endpoint.
        /// </summary>
        public async Task<List<Walkin>> GetWalkinTime(int DrID, string InDate, int DepID, bool IsArabic = true)
        {
            var FUrl    = ServiceUrls.PELDADORWalkinAvailability;
            var Arguemt = "WSPass=YOUR_SERVICE_PASS&DrID=" + DrID + "&InDate=" + InDate + "&DepID=" + DepID + "&IsArabic=" + IsArabic + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<List<Walkin>>(getJSON(json));
        }

        /// <summary>
        /// The reply is read as a single WalkinReservation object, not a list.
        /// </summary>
        public async Task<WalkinReservation> ResevWalkinResponse(int PaitentID, int QueuID)
        {
            var FUrl    = ServiceUrls.PELDADORReserveWakIn;
            var Arguemt = "WSPass=YOUR_SERVICE_PASS&PaitentID=" + PaitentID + "&QueuID=" + QueuID + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<WalkinReservation>(getJSON(json));
        }

        /// <summary>
        /// Uses the same arguments as GetWalkinTime, but the reply is flattened before parsing.
        /// </summary>
        public async Task<List<CytaRex.Models.Common.SlotTime>> GetSlotTime(int DrID, string InDate, int DepID, bool IsArabic = true)
        {
            var FUrl    = ServiceUrls.PELDADORSlotAvailability;
            var Arguemt = "WSPass=YOUR_SERVICE_PASS&DrID=" + DrID + "&InDate=" + InDate + "&DepID=" + DepID + "&IsArabic=" + IsArabic + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            // Every "[[" and "]]" in the reply is replaced, which drops one level of array
            // nesting: "[[{..},{..}]]" becomes "[{..},{..}]" and deserializes as a flat list of
            // SlotTime.
            json = json.Replace("[[", "[");
            json = json.Replace("]]", "]");
            return JsonConvert.DeserializeObject<List<CytaRex.Models.Common.SlotTime>>(getJSON(json));
        }

        /// <summary>
        /// SlotNo picks the slot within the queue given by QueuID; the reply is read as one
        /// SlotReservation.
        /// </summary>
        public async Task<SlotReservation> ResevSlotResponse(int PaitentID, int SlotNo, int QueuID)
        {
            var FUrl    = ServiceUrls.PELDADORReserveSlot;
            var Arguemt = "WSPass=YOUR_SERVICE_PASS&PaitentID=" + PaitentID + "&SlotNo=" + SlotNo + "&QueuID=" + QueuID + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<SlotReservation>(getJSON(json));
        }

        /// <summary>
        /// The request goes to ServiceUrls.KAUQWaite and sends both the queue id and the patient
        /// id.
        /// </summary>
        public async Task<List<Qwaiting>> Qwaiting(int Queuid, int Id, Boolean Arabic)
        {
            var FUrl    = ServiceUrls.KAUQWaite;
            var Arguemt = "&WSPass=YOUR_SERVICE_PASS&QueuID=" + Queuid + "&ID=" + Id + "&IsArabic=" + Arabic + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            var Waite   = JsonConvert.DeserializeObject<List<Qwaiting>>(getJSON(json));
            return Waite;
        }

        /// <summary>
        /// Only the language flag is sent, so the list does not depend on the signed-in user.
        /// </summary>
        public async Task<List<PSub>> GetPatientSub(Boolean Arabic)
        {
            var FUrl    = ServiceUrls.PELDADORPatientSub;
            var Arguemt = "&WSPass=YOUR_SERVICE_PASS&IsArabic=" + Arabic + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<List<PSub>>(getJSON(json));
        }

        /// <summary>
        /// Sends the fixed PID -1 with Arabic on; returns true only when the reply deserializes to
        /// a non-null list with at least one UserFile.
        /// </summary>
        public async Task<bool> CPatientInfo()
        {
            var FUrl    = ServiceUrls.PELDADORPatientInfo;
            var Arguemt = "WSPass=YOUR_SERVICE_PASS&PID=" + -1 + "&IsArabic=" + true + "";
            var json    = await networkService.POST2(FUrl, Arguemt);
            var Infod =
                JsonConvert.DeserializeObject<List<UserFile>>(
                    getJSON(json));
            if (Infod != null && Infod.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The returned dictionary always holds exactly one entry: true with an empty message on
        /// success, or false with Messages.NetworkError or Messages.IncorrectCredentials.
        /// </summary>
        public async Task<Dictionary<bool, string>> Login(string username, string password, string deviceId,
            string deviceName, bool remember, IDefaultsInterface defaultsInterface)
        {
            var _login = new CytaRex.Models.Common.Login();
            _login.pass       = PASS;
            _login.user       = username;
            _login.DeviceID   = deviceId;
            _login.DeviceName = deviceName;
            _login.DeviceLocation = "";
            _login.userpass   = password;
            var userIspresent = await networkService.LoginJson(ServiceUrls.PELDADORLogin, _login);
            // A case-sensitive substring test on the raw reply, so any reply containing "true"
            // anywhere counts as accepted.
            var boolCheck = userIspresent.Contains("true");
            var resultDicitonary = new Dictionary<bool, string>();
            // An empty reply is tested first and reported as a network error, before the
            // credential check.
            if (userIspresent == "")
            {
                resultDicitonary.Add(false, Messages.NetworkError);
            }
            else if (boolCheck)
            {
                // The type lookup uses the same username that was just accepted.
                var result = await GetUserType(username);
                if (result != null && result.ContainsKey("UserType"))
                {
                    // Int32.Parse throws FormatException on a non-numeric type, and nothing in
                    // this method catches it.
                    var type = Int32.Parse(result["UserType"]);
                    var name = result["userName"];
                    // Admin users fill both the employee and doctor helpers, non-academic users
                    // and visitors fill the employee helper, and students fill the student helper.
                    // Any other type value updates no helper but the login still succeeds.
                    switch (type)
                    {
                        case (int) peldadorUserTypes.adminUser:
                            EmployeeServiceHelper.sharedHelper().employeeID   = username;
                            EmployeeServiceHelper.sharedHelper().employeeName = name;
                            DoctorServicesHelper.sharedHelper().docID     = username;
                            DoctorServicesHelper.sharedHelper().docName   = name;

                            break;
                        case (int) peldadorUserTypes.nonAcademicUser:
                            EmployeeServiceHelper.sharedHelper().employeeID   = username;
                            EmployeeServiceHelper.sharedHelper().employeeName = name;

                            break;
                        case (int) peldadorUserTypes.studentUser:
                            StudentServicesHelper.sharedHelper().stdID       = username;
                            StudentServicesHelper.sharedHelper().studentName = name;


                            break;
                        case (int) peldadorUserTypes.visitor:
                            EmployeeServiceHelper.sharedHelper().employeeID   = username;
                            EmployeeServiceHelper.sharedHelper().employeeName = name;
                            break;
                    }

                    // userID is set before userType, so userTypeChanged handlers already see the
                    // new id.
                    userID        = username;


                    resultDicitonary.Add(true, "");
                    userType = type;
                }
                else
                {
                    // Every failure path after a non-empty reply calls emptyCookies before
                    // returning; the empty-reply path does not.
                    NetworkService.sharedService().emptyCookies();
                    resultDicitonary.Add(false, Messages.NetworkError);
                }
            }
            else
            {
                NetworkService.sharedService().emptyCookies();
                resultDicitonary.Add(false, Messages.IncorrectCredentials);
            }

            return resultDicitonary;
        }
        
        /// <summary>
        /// Posts a CLoginModel instead of the device-based Login model. The URL keeps the scheme,
        /// host and port of PELDADORLogin and replaces its whole path with /WS/CMS.asmx/CLogin,
        /// because the relative part starts with a slash.
        /// </summary>
        public async Task<Dictionary<bool, string>> Login(string username, string password, string userLogin, bool remember, IDefaultsInterface defaultsInterface)
        {
            var _login = new CytaRex.Models.Common.CLoginModel();
            _login.UserID = username;
            _login.UserPass   = password;
            _login.UserLogin = userLogin;
            _login.Pass = "YOUR_CLOGIN_PASS";
            var url =  new Uri(new Uri(ServiceUrls.PELDADORLogin), "/WS/CMS.asmx/CLogin").AbsoluteUri;
            var userIspresent = await networkService.LoginJson(url, _login);
            var boolCheck = userIspresent.Contains("true");
            var resultDicitonary = new Dictionary<bool, string>();
            if (userIspresent == "")
            {
                resultDicitonary.Add(false, Messages.NetworkError);
            }
            else if (boolCheck)
            {
                // After the server accepts, userLogin replaces username, so the type lookup, the
                // helper ids and userID all use the login name rather than the UserID that was
                // sent.
                username = userLogin;
                var result = await GetUserType(username);
                if (result != null && result.ContainsKey("UserType"))
                {
                    var type = Int32.Parse(result["UserType"]);
                    var name = result["userName"];
                    switch (type)
                    {
                        case (int) peldadorUserTypes.adminUser:
                            EmployeeServiceHelper.sharedHelper().employeeID   = username;
                            EmployeeServiceHelper.sharedHelper().employeeName = name;
                            DoctorServicesHelper.sharedHelper().docID     = username;
                            DoctorServicesHelper.sharedHelper().docName   = name;

                            break;
                        case (int) peldadorUserTypes.nonAcademicUser:
                            EmployeeServiceHelper.sharedHelper().employeeID   = username;
                            EmployeeServiceHelper.sharedHelper().employeeName = name;

                            break;
                        case (int) peldadorUserTypes.studentUser:
                            StudentServicesHelper.sharedHelper().stdID       = username;
                            StudentServicesHelper.sharedHelper().studentName = name;


                            break;
                        case (int) peldadorUserTypes.visitor:
                            EmployeeServiceHelper.sharedHelper().employeeID   = username;
                            EmployeeServiceHelper.sharedHelper().employeeName = name;
                            break;
                    }

                    userID        = username;


                    resultDicitonary.Add(true, "");
                    userType = type;
                }
                else
                {
                    NetworkService.sharedService().emptyCookies();
                    resultDicitonary.Add(false, Messages.NetworkError);
                }
            }
            else
            {
                NetworkService.sharedService().emptyCookies();
                resultDicitonary.Add(false, Messages.IncorrectCredentials);
            }

            return resultDicitonary;
        }

        /// <summary>
        /// The reply array is wrapped into an object so it fits RootObject. An empty reply gives a
        /// new empty list, and any exception is reported to App Center Crashes and gives null,
        /// which checkIfDeviceIsTrusted treats as untrusted.
        /// </summary>
        public async Task<List<Table>> getDevicesForID(string userID)
        {
            try
            {
                var arguemt = "UName=" + userID + "&Pass=YOUR_SERVICE_PASS";
                var json = await networkService
                    .POST2(ServiceUrls.PELDADORLoadUserDevices, arguemt);
                json = getJSON(json);
                if (string.IsNullOrEmpty(json))
                {
                    return new List<Table>();
                }

                // For example "[{..}]" becomes "{Table:[{..}]}"; the property name is unquoted,
                // which Json.NET's reader accepts.
                json = "{Table:" + json + "}";
                var result = JsonConvert.DeserializeObject<RootObject>(json);
                registeredDevices = result.Table;
                return registeredDevices;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns true whatever the server replies; an exception from POST2 goes to the caller.
        /// </summary>
        public async Task<bool> revokeDevice(Table device)
        {
            var arguemt = "DevD=" + device.DeviceID + "&Pass=YOUR_SERVICE_PASS";
            var json    = await networkService.POST2(ServiceUrls.PELDADORRevokeUserDevice, arguemt);

            return true;
        }

        /// <summary>
        /// Registers the current device under this instance's userID, using the device model and id
        /// from Plugin.DeviceInfo. It returns true without reading the reply.
        /// </summary>
        public async Task<bool> addDevice()
        {
            var deviceModel = CrossDeviceInfo.Current.Model;
            var deviceID    = CrossDeviceInfo.Current.Id;
            var arguemt     = "UID=" + userID + "&DevD=" + deviceID + "&DName=" + deviceModel + "&Pass=YOUR_SERVICE_PASS";
            var json        = await networkService.POST2(ServiceUrls.PELDADORReserveUserDevice, arguemt);

            return true;
        }

        /// <summary>
        /// True only when a registered device's DeviceID equals the current device id exactly
        /// (ordinal, case-sensitive). It returns false for a null list, an empty list or no match.
        /// </summary>
        public async Task<bool> checkIfDeviceIsTrusted(string userName)
        {
            var resultDevices = await getDevicesForID(userName);
            if (resultDevices == null)
            {
                return false;
            }

            var deviceID  = CrossDeviceInfo.Current.Id;
            var isPresent = false;
            foreach (var device in resultDevices)
            {
                if (device.DeviceID == deviceID)
                {
                    isPresent = true;
                    break;
                }
            }

            return isPresent;
        }

        /// <summary>
        /// Sends this instance's userID and userType, so before any login it sends an empty id and
        /// -1. It uses the same wrapping and error handling as getDevicesForID but does not store
        /// the result.
        /// </summary>
        public async Task<List<Table>> GetUserListOfServices()
        {
            try
            {
                var arguemt = "user_id=" + userID + "&user_type=" + userType.ToString() + "&pass=YOUR_SERVICE_PASS";
                var json    = await networkService.POST2(ServiceUrls.PELDADORUserListOfServices, arguemt);
                json = getJSON(json);

                if (string.IsNullOrEmpty(json))
                {
                    return new List<Table>();
                }

                json = "{Table:" + json + "}";
                var result = JsonConvert.DeserializeObject<RootObject>(json);
                return result.Table;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// userID is sent as DocID with an empty flag; the wrapping and error handling are the same
        /// as getDevicesForID.
        /// </summary>
        public async Task<List<Table>> getNotificationinbox()
        {
            try
            {
                var arguemt = "DocID=" + userID + "&Pass=YOUR_SERVICE_PASS&flag=";
                var json    = await networkService.POST2(ServiceUrls.PELDADORGetEmpMsgs, arguemt);
                json = getJSON(json);

                if (string.IsNullOrEmpty(json))
                {
                    return new List<Table>();
                }

                json = "{Table:" + json + "}";
                var result = JsonConvert.DeserializeObject<RootObject>(json);
                return result.Table;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        /// <summary>
        /// MapXML unwraps the reply's string element into a NewTransaction, and the brackets are
        /// stripped from its Text. The first comma-separated field is returned at index 0 and the
        /// second at index 1: Text "[a,b,c]" gives "a,b,c" and returns {"a","b"}. Fewer than two
        /// fields throws IndexOutOfRangeException.
        /// </summary>
        public async Task<string[]> AdmissionLogin(string ID_NUMBER, string Password)
        {
            var FUrl    = ServiceUrls.PELDADORAdmissionLogin;
            // Both values are escaped with Uri.EscapeDataString, and null is sent as an empty
            // string.
            var Arguemt = "ID_NUMBER=" + Uri.EscapeDataString(ID_NUMBER ?? "") + "&PASSWORD=" + Uri.EscapeDataString(Password ?? "") + "&AppPass=YOUR_ADMISSION_APP_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            var Result  = (NewTransaction) MapXML(json, "string", typeof(NewTransaction));
            Result.Text = Result.Text.Replace("[", "");
            Result.Text = Result.Text.Replace("]", "");
            string[] spring = {","};
            // The second Split runs on a piece that has no commas left, so it returns that piece
            // unchanged.
            var IDN   = Result.Text.Split(spring, StringSplitOptions.None)[1].Split(spring, StringSplitOptions.None)[0];
            var Passw = Result.Text.Split(spring, StringSplitOptions.None)[0];
            return new string[] {Passw, IDN};
        }

        /// <summary>
        /// Only the app-level pass is sent, so the steps returned do not depend on the signed-in
        /// user from this class.
        /// </summary>
        public async Task<List<AdmissionFollowupSteps>> AdmissionFollowUp()
        {
            var FUrl    = ServiceUrls.PELDADORAdmissionFollowUp;
            var Arguemt = "AppPass=YOUR_ADMISSION_APP_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            var Steps   = JsonConvert.DeserializeObject<List<AdmissionFollowupSteps>>(getJSON(json));
            return Steps;
        }

        /// <summary>
        /// Same request shape as AdmissionFollowUp against the admission data endpoint.
        /// </summary>
        public async Task<List<AdmissionData>> GetAllAdmissionData()
        {
            var FUrl    = ServiceUrls.PELDADORAdmissionGetData;
            var Arguemt = "AppPass=YOUR_ADMISSION_APP_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<List<AdmissionData>>(getJSON(json));
        }

        /// <summary>
        /// Same request shape, read as a list of AdmissionFiles.
        /// </summary>
        public async Task<List<AdmissionFiles>> GetAdmissionFiles()
        {
            var FUrl    = ServiceUrls.PELDADORAdmissionGetFileInfo;
            var Arguemt = "AppPass=YOUR_ADMISSION_APP_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<List<AdmissionFiles>>(getJSON(json));
        }

        /// <summary>
        /// Same request shape, read as a list of AdmissionChoices.
        /// </summary>
        public async Task<List<AdmissionChoices>> GetAdmissionChoices()
        {
            var FUrl    = ServiceUrls.PELDADORAdmissionGetChoices;
            var Arguemt = "AppPass=YOUR_ADMISSION_APP_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<List<AdmissionChoices>>(getJSON(json));
        }

        /// <summary>
        /// Quotes and brackets are removed before splitting, so "[\"msg\",\"1\"]" becomes "msg,1"
        /// and returns {"msg","1"}. A comma inside the message would split it, and index 1 would
        /// then hold part of the message.
        /// </summary>
        public async Task<string[]> AdmissionCanConfirm()
        {
            var FUrl    = ServiceUrls.PELDADORAdmissionCanComfirm;
            var Arguemt = "AppPass=YOUR_ADMISSION_APP_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            var Result  = (string) MapXML(json, "string", typeof(string));
            Result = Result.Replace("\"", "");
            Result = Result.Replace("]", "");
            Result = Result.Replace("[", "");
            string[] spring = {","};
            var canConfirm = Result.Split(spring, StringSplitOptions.None)[1].Split(spring, StringSplitOptions.None)[0];
            var Msg        = Result.Split(spring, StringSplitOptions.None)[0];
            return new string[] {Msg, canConfirm};
        }

        /// <summary>
        /// Parses the reply exactly as AdmissionCanConfirm does, against the do-confirm endpoint.
        /// </summary>
        public async Task<string[]> AdmissionDoConfirm()
        {
            var FUrl    = ServiceUrls.PELDADORAdmissionDoComfirm;
            var Arguemt = "AppPass=YOUR_ADMISSION_APP_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            var Result  = (string) MapXML(json, "string", typeof(string));
            Result = Result.Replace("\"", "");
            Result = Result.Replace("]", "");
            Result = Result.Replace("[", "");
            string[] spring = {","};
            var canConfirm = Result.Split(spring, StringSplitOptions.None)[1].Split(spring, StringSplitOptions.None)[0];
            var Msg        = Result.Split(spring, StringSplitOptions.None)[0];
            return new string[] {Msg, canConfirm};
        }

        /// <summary>
        /// The reply is read through getJSON as JSON, unlike the XML-unwrapped confirm calls above.
        /// </summary>
        public async Task<List<AdmissionConfirmationMsg>> GetAdmissionConfiramtionMsg()
        {
            var FUrl    = ServiceUrls.PELDADORAdmissionGetConfiramtionMsg;
            var Arguemt = "AppPass=YOUR_ADMISSION_APP_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            var Msg     = JsonConvert.DeserializeObject<List<AdmissionConfirmationMsg>>(getJSON(json));
            return Msg;
        }

        /// <summary>
        /// Returns the string unwrapped by MapXML with no further trimming or splitting.
        /// </summary>
        public async Task<string> GetAdmissionConfiramtionDuration()
        {
            var FUrl    = ServiceUrls.PELDADORAdmissionGetDurationMessage;
            var Arguemt = "AppPass=YOUR_ADMISSION_APP_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            var Msg     = (string) MapXML(json, "string", typeof(string));
            return Msg;
        }

        /// <summary>
        /// Replays a stored login. It reads the user name and device values from the defaults and
        /// the password from Xamarin.Essentials SecureStorage, with null becoming an empty string.
        /// It returns true only when both are non-empty, the device is listed for that user and the
        /// device-based Login succeeds. Exceptions inside the try are sent to Crashes and give
        /// false.
        /// </summary>
        public async Task<bool> configureApplicationUser(IDefaultsInterface DefaultsInterface)
        {
            var username = (string) DefaultsInterface.GetValueForKey("UserName");
            var password = await Xamarin.Essentials.SecureStorage.GetAsync("Password") ?? "";
            var deviceid = (string) DefaultsInterface.GetValueForKey("deviceID");
            var deviceName =  (string) DefaultsInterface.GetValueForKey("deviceName");

            if (username.Length > 0 && password.Length > 0)
            {
                try
                {
                    var trustedDevice = await sharedHelper().checkIfDeviceIsTrusted(username);
                    // Runs after the device check and before any login, whether or not the device
                    // is trusted.
                    NetworkService.sharedService().emptyCookies();
                    if (trustedDevice)
                    {
                       // Sets IsPresented to false on the app's MDPage before logging in.
                       XamarinApplication.MDPage.IsPresented = false;
                        // The stored device id and name are passed through instead of reading them
                        // from the device again.
                        var result = await sharedHelper().Login(
                            username,
                            password,
                            deviceid,
                            deviceName,
                            false, null);
                        // A failed login returns before homeViewModel is replaced.
                        if (!result.ContainsKey(true))
                        {
                            return false;
                        }
                        homeViewModel = new CytaRex.ViewModels.HomeViewModel(sharedInterface);
                        // Only student and admin users trigger CheckCurrentTerm on the new view
                        // model.
                        if (sharedHelper().userType == (int) peldadorUserTypes.studentUser ||
                            sharedHelper().userType == (int) peldadorUserTypes.adminUser)
                        {
                           homeViewModel.CheckCurrentTerm(sharedHelper().userType, sharedInterface);
                        }

                        return true;
                    }

                    return false;
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Does nothing when userID is null or empty. Otherwise it asks the server about the
        /// session, and if the lowercased reply does not contain "true" it reruns
        /// configureApplicationUser. The outcome of that rerun is not returned.
        /// </summary>
        public async Task CheckUserSession(IDefaultsInterface defaultsInterface = null)
        {
            if (userID != null && userID != "")
            {
                var arguemt     = "user_id=" + userID + "&pass=YOUR_SERVICE_PASS";
                var userSession = await networkService.POST2(ServiceUrls.PELDADORCheckUserSession, arguemt);
                if (!userSession.ToLower().Contains("true"))
                {
                    // The given defaults take priority over the static sharedInterface; when both
                    // are null, nothing further is done.
                    var defaults = defaultsInterface ?? sharedInterface;
                    if (defaults != null)
                    {
                        await sharedHelper().configureApplicationUser(defaults);
                    }
                    return;
                }
            }
        }

        #region Notification Center

        /// <summary>
        /// GetUnReadcount posts the same URL and arguments, so the same reply is read here as a
        /// list of Notifications and there as a list of UnReadcount.
        /// </summary>
        public async Task<List<Notifications>> GetNotificationCenter(string FLAG)
        {
            var FUrl    = ServiceUrls.PELDADORNotificationCenterLog;
            var Arguemt = "Flag=" + FLAG + "&Pass=YOUR_SERVICE_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<List<Notifications>>(getJSON(json));
        }

        /// <summary>
        /// Returns true without reading the reply; a failure inside POST2 goes to the caller.
        /// </summary>
        public async Task<bool> UpdateNotificationStatus(int notificationid)
        {
            var FUrl    = ServiceUrls.PELDADORUpdateNotificationStatus;
            var Arguemt = "NotificationID=" + notificationid + "&Pass=YOUR_SERVICE_PASS";
            await networkService.POST2(FUrl, Arguemt);
            return true;
        }

        /// <summary>
        /// Uses the notification-centre log endpoint, not a separate count endpoint.
        /// </summary>
        public async Task<List<UnReadcount>> GetUnReadcount(string FLAG)
        {
            var FUrl    = ServiceUrls.PELDADORNotificationCenterLog;
            var Arguemt = "Flag=" + FLAG + "&Pass=YOUR_SERVICE_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<List<UnReadcount>>(getJSON(json));
        }

        /// <summary>
        /// Only the pass is sent, so the templates are the same for every user.
        /// </summary>
        public async Task<List<TypeofNoC>> GetNotificationsTemplates()
        {
            var FUrl    = ServiceUrls.PELDADORTypeOfNotification;
            var Arguemt = "Pass=YOUR_SERVICE_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            return JsonConvert.DeserializeObject<List<TypeofNoC>>(getJSON(json));
        }

        /// <summary>
        /// BlockStatus is sent as "True" or "False", and the result is parsed from the reply.
        /// </summary>
        public async Task<bool> UpdateTemplateStatus(int TemplateId, bool bloakstatus)
        {
            var FUrl    = ServiceUrls.PELDADORUpdateTemplateStatus;
            var Arguemt = "TemplateID=" + TemplateId + "&BlockStatus=" + bloakstatus + "&Pass=YOUR_SERVICE_PASS";
            var json    = await networkService.POST2(FUrl, Arguemt);
            // The text before the first '<' is parsed with Convert.ToBoolean, which ignores case
            // and surrounding whitespace. For example "True<tail" gives "True" and returns true,
            // while any other text throws FormatException.
            var result  = Convert.ToBoolean(getJSON(json).Split('<')[0]);
            return result;
        }

        #endregion
    }
}
