// Stand-in for the university's web services: every /ws/<Key> method, CLogin and the news feed, answered from data.json.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Unicode;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;

namespace UniversityServices;

public static partial class Server
{
    static WebApplication app;
    static JsonObject Db;
    static string current;
    static readonly Dictionary<string, string> sessions = new();
    static readonly object gate = new();
    static readonly JsonSerializerOptions opt = new() { Encoder = JavaScriptEncoder.Create(UnicodeRanges.All) };
    static readonly JsonNodeOptions ci = new() { PropertyNameCaseInsensitive = true };

    static readonly Dictionary<string, Func<Req, string>> Handlers = new(StringComparer.OrdinalIgnoreCase)
    {
        ["PELDADORLogin"] = Login, ["CLogin"] = CLogin, ["PELDADORGetUserType"] = UserType, ["PELDADORUserListOfServices"] = Menu,
        ["PELDADORCheckUserSession"] = CheckSession, ["PELDADORLoadUserDevices"] = Devices, ["PELDADORReserveUserDevice"] = AddDevice,
        ["PELDADORRevokeUserDevice"] = RevokeDevice, ["PELDADORGetStdFullInfo"] = StudentInfo, ["KAUterms"] = Term,
        ["PELDADORNotificationCenterLog"] = Notifications, ["PELDADORUpdateNotificationStatus"] = ReadNotification,
        ["PELDADORTypeOfNotification"] = Templates, ["PELDADORUpdateTemplateStatus"] = BlockTemplate,

        ["PELDADORNews"] = News, ["PELDADORNewsDetails"] = NewsDetails, ["PELDADORGetSiteMap"] = SiteMap, ["PELDADORSearchContacts"] = Contacts,
        ["PELDADORContactUS"] = ContactUs, ["PELDADORViewFAQSite"] = FaqSites, ["PELDADORViewSiteQuest"] = FaqQuestions,
        ["PELDADORViewQuestion"] = FaqQuestion, ["PELDADORAddQuestion"] = AddQuestion, ["PELDADORMoamlaIN"] = Enquiry("2", false),
        ["KAUE7alaIN"] = Enquiry("2", true), ["PELDADORMoamlaOut"] = Enquiry("1", false), ["KAUE7alaOut"] = Enquiry("1", true),
        ["PELDADORGetReseach"] = Research, ["PELDADORCytarexVersion"] = Version,

        ["PELDADORAdmissionLogin"] = AdmissionLogin, ["PELDADORAdmissionGetData"] = ApplicantList("data"),
        ["PELDADORAdmissionGetChoices"] = ApplicantList("choices"), ["PELDADORAdmissionGetFileInfo"] = ApplicantList("files"),
        ["PELDADORAdmissionFollowUp"] = FollowUp, ["PELDADORAdmissionCanComfirm"] = CanConfirm, ["PELDADORAdmissionDoComfirm"] = DoConfirm,
        ["PELDADORAdmissionGetConfiramtionMsg"] = ConfirmMsg, ["PELDADORAdmissionGetDurationMessage"] = Duration,

        ["PELDADORGetStudentSchedule"] = StudentSchedule, ["PELDADORGetStudentTranscriptGPA"] = TranscriptTermList,
        ["PELDADORGetStudentTranscript"] = Transcript, ["PELDADORGetFullTranscript"] = FullTranscript, ["KAUGPACalculator"] = GpaCalculator,
        ["PELDADORGetSectionStudents"] = SectionStudents, ["PELDADORFinanceTransactions"] = Finance, ["PELDADORStdAttendSchedule"] = StudentAttendSchedule,
        ["PELDADORStdCourseAttend"] = StudentCourseAttend, ["PELDADORViewOffers"] = Offers, ["KAUSTDFinalExamSchedule"] = Exams,
        ["PELDADORGetMainExamSchedule"] = Exams, ["PELDADORGetExamCardInfo"] = ExamCard, ["PELDADORStdTransBasicStatus"] = RequestTypes,
        ["PELDADORStdTransSubStatus"] = RequestSubTypes, ["PELDADORStdNewTransaction"] = NewRequest, ["PELDADORStdTransactionInquiry"] = RequestInquiry,
        ["PELDADORLoanRequest"] = Loan, ["PELDADORSubsidyRequest"] = Subsidy,

        ["PELDADORDoctorSchedule"] = DoctorSchedule, ["PELDADORDocAttendSch"] = DoctorAttendSchedule, ["PELDADORDocGetSectionStudents"] = AttendStudents,
        ["PELDADORDocGetDefaultAttendStatus"] = DefaultAttendStatus, ["PELDADORDocgetAttendStatus"] = AttendStatuses,
        ["PELDADORDocBulkAttend"] = BulkAttend, ["PELDADORDocDoAttend"] = DoAttend,

        ["PELDADORGetDecisionsAndCirculations"] = Circulars, ["PELDADORGetDecisionsAndCirculationsForDate"] = Circulars,
        ["KAUdownloadTamemGararFile"] = CircularFile, ["PELDADORGetUserETrans"] = UserETrans, ["PELDADORGetETransDetails"] = ETransDetails,
        ["PELDADORGetETransComment"] = ETransComment, ["PELDADORGetETransAttachments"] = ETransAttachments, ["PELDADORGetETransProcedures"] = Procedures,
        ["PELDADORGetETransEmployees"] = ETransEmployees, ["PELDADORCheckETransManagers"] = CheckManagers, ["PELDADORGetETransManagers"] = ETransManagers,
        ["KAUETrans_GetManagersCollegues"] = ManagersColleagues, ["PELDADORDownloadMoamlaFile"] = ETransFile, ["PELDADORDoETransKnown"] = ETransKnown,
        ["PELDADORDoETransReply"] = ETransReply, ["PELDADORDoETransTransfer"] = ETransTransfer,
        ["PELDADORGetTransactionIn"] = r => Correspondence(r, true), ["PELDADORGetTransactionOut"] = r => Correspondence(r, false),

        ["PELDADORSubmitSalaryRequest"] = Salary,
        ["PELDADORGetEmployeePersonalInfo"] = r => Info(r, "CURR_ADD_COUNTRY", "CITY", "NEIGHBORHOOD", "STREET", "PHONENO", "MOBILENO", "ALTEMAIL"),
        ["PELDADORGetEmployeeWorkInfo"] = r => Info(r, "WORKPHONE", "EMAIL"),
        ["PELDADORGetEmployeePersonalInfoEdit"] = r => EditInfo(r, ("City", "CITY"), ("Neighborhood", "NEIGHBORHOOD"), ("Street", "STREET"), ("PhoneNO", "PHONENO"), ("MobileNo", "MOBILENO"), ("AltEmail", "ALTEMAIL")),
        ["PELDADORGetEmployeeWorkInfoEdit"] = r => EditInfo(r, ("WorkPhone", "WORKPHONE"), ("Email", "EMAIL")),
        ["PELDADORGetVacationsUnderProcess"] = r => Vacations(r, "process"), ["PELDADORGetVacationsHistory"] = r => Vacations(r, "history"),
        ["PELDADORRequestVacation"] = RequestVacation, ["KAUEFormsPermission"] = Permission, ["KAUEFormsRequestVisa"] = Visa,
        ["KAUEFormsGetDetails"] = EFormHistory, ["KAUEFormsGetDecisions"] = EFormDecisions, ["PELDADORViewMarzPositions"] = MarzPositions,
        ["PELDADORViewMarzViewTasks"] = MarzTasks, ["PELDADORViewMarzViewTaskDetails"] = MarzTask,

        ["PELDADORGetStudentMsgs"] = Mailbox("StdID", "inbox"), ["PELDADORGetSTDSentMsg"] = Mailbox("StdID", "sent"),
        ["PELDADORGetStudentArchiveMsgs"] = Mailbox("StdID", "archive"), ["PELDADORGetDoctorMessages"] = Mailbox("DocID", "inbox"),
        ["PELDADORGetDoctorSentMsgs"] = Mailbox("DocID", "sent"), ["PELDADORGetDoctorArchiveMessages"] = Mailbox("DocID", "archive"),
        ["PELDADORGetEmpMsgs"] = Mailbox("DocID", "inbox"), ["PELDADORGetMsgInfoJSON"] = MsgInfo, ["PELDADORGetMsgInfo"] = MsgInfo,
        ["PELDADORMsgSendStudentMsg"] = StudentToDoctor, ["PELDADORMsgSendDoctorMsg"] = DoctorToSection,
        ["PELDADORMsgSendDoctorStdMsg"] = DoctorToStudent, ["PELDADORMsgSendReplyMsg"] = Reply, ["PELDADORArchiveMsgs"] = Archive,
        ["PELDADORMarsadGetBranches"] = r => MarsadList("marsadBranches", "BrancheNameAr"), ["PELDADORMarsadGetMainKPI"] = r => MarsadList("marsadMainKPI", "MainKpiName"),
        ["PELDADORMarsadGetSubKPI"] = r => S(Arr(Rows("marsadSubKPI").Where(k => Of(k, "MainKpi") == r["MainKpi"]).Select(k => Pick(k, "ID", "SubKpiName", "IMG_NAME")))),
        ["PELDADORMarsadSaveDate"] = MarsadSave, ["PELDADORMarsadListUser"] = MarsadHistory,

        ["PELDADORPatientInfo"] = PatientInfo, ["PELDADORPatientQueue"] = PatientQueue, ["PELDADORAllPatientQueue"] = AllPatientQueue,
        ["KAUQWaite"] = Waiting, ["PELDADORPationtVisits"] = Visits, ["PELDADORPatientSub"] = FamilyList, ["PELDADORClinicDept"] = ClinicDepts,
        ["PELDADORGetServiceProviders"] = ClinicDoctors, ["PELDADORClinicSchedule"] = ClinicCalendar, ["PELDADORAllowedPatient"] = AllowedPatients,
        ["PELDADORQueueType"] = QueueType, ["PELDADORWalkinAvailability"] = WalkIn, ["PELDADORSlotAvailability"] = SlotList,
        ["PELDADORReserveSlot"] = r => Book(r, r.Int("SlotNo")), ["PELDADORReserveWakIn"] = r => Book(r, 0),
    };

    public static void Main() => Start().WaitForShutdown();

    public static WebApplication Start()
    {
        lock (gate)
        {
            if (app != null) return app;
            Db = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), ci)!.AsObject();
            Seed();
            sessions.Clear();
            current = null;
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://localhost:5080");
            app = builder.Build();
            app.Map("/ws/{key}", (HttpContext c, string key) => Answer(c, key));
            app.MapPost("/WS/CMS.asmx/CLogin", (HttpContext c) => Answer(c, "CLogin"));
            app.Start();
            return app;
        }
    }

    // A stopped server forgets its sessions and what was posted; Start serves data.json afresh.
    public static void Stop()
    {
        var stopped = app;
        app = null;
        if (stopped != null) Task.Run(() => stopped.StopAsync()).Wait();
    }

    static async Task Answer(HttpContext c, string key)
    {
        var text = await new StreamReader(c.Request.Body).ReadToEndAsync();
        var r = new Req(c, text);
        string body;
        lock (gate)
            try
            {
                body = Handlers.TryGetValue(key, out var h) ? h(r) : Unknown(key);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[server] " + key + ": " + e.Message);
                body = Str("");
            }
        c.Response.ContentType = body.StartsWith('<') ? "text/xml; charset=utf-8" : "application/json; charset=utf-8";
        await c.Response.WriteAsync(body);
    }

    static string Unknown(string key)
    {
        Console.Error.WriteLine("[server] no method " + key);
        return Str("");
    }

    sealed class Req
    {
        readonly HttpContext c;
        readonly Dictionary<string, StringValues> f = new(StringComparer.OrdinalIgnoreCase);
        readonly JsonObject j;

        public Req(HttpContext c, string body)
        {
            this.c = c;
            foreach (var q in c.Request.Query) f[q.Key] = q.Value;
            if (body.TrimStart().StartsWith('{')) j = JsonNode.Parse(body, ci)!.AsObject();
            else foreach (var p in QueryHelpers.ParseQuery(body)) f[p.Key] = p.Value;
        }

        public string this[string k] => j?[k]?.ToString() ?? (f.TryGetValue(k, out var v) ? v.ToString().Trim() : "");
        public string[] All(string k) => f.TryGetValue(k, out var v) ? v.ToArray() : [];
        public string Host => c.Request.Host.Value;
        public int Int(string k) => int.TryParse(this[k], out var n) ? n : 0;

        public string User => c.Request.Cookies.TryGetValue("ASP.NET_SessionId", out var s) && sessions.TryGetValue(s, out var u) ? u : current;
        public string Id(string k) => this[k] is { Length: > 0 } v ? v : User;

        public void SignIn(string user)
        {
            var s = Guid.NewGuid().ToString("N");
            sessions[s] = current = user;
            c.Response.Cookies.Append("ASP.NET_SessionId", s, new CookieOptions { Path = "/", HttpOnly = true });
        }
    }

    static string Str(string payload) => "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<string xmlns=\"http://tempuri.org/\">" + payload + "</string>";
    static string S(JsonNode n) => Str(n == null ? "null" : n.ToJsonString(opt));
    static string Xml(string root, string text) => "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<" + root + " xmlns=\"http://tempuri.org/\">" + System.Security.SecurityElement.Escape(text) + "</" + root + ">";
    static string Json(JsonNode n) => n.ToJsonString(opt);

    static JsonArray Arr(IEnumerable<JsonNode> rows) => new(rows.Select(x => x?.DeepClone()).ToArray());
    static JsonObject Table(IEnumerable<JsonNode> rows, string name = "Table") => new() { [name] = Arr(rows) };
    static JsonArray List(string name) => Db[name]!.AsArray();
    static IEnumerable<JsonObject> Rows(string name) => List(name).Select(x => x!.AsObject());
    static JsonObject Users => Db["users"]!.AsObject();
    static JsonObject U(string id) => id != null && Users.TryGetPropertyValue(id, out var u) ? u as JsonObject : null;
    static string Of(JsonNode n, string k) => n?[k]?.ToString() ?? "";
    static bool Is(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    static int Next(JsonArray a, string k) => a.Select(x => (int?)x?[k] ?? 0).DefaultIfEmpty(0).Max() + 1;
    static string Now => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
    static JsonArray Own(JsonObject u, string k) => u[k] as JsonArray ?? (JsonArray)(u[k] = new JsonArray());

    static JsonObject Pick(JsonNode row, params string[] keys)
    {
        var o = new JsonObject();
        foreach (var k in keys) o[k] = row[k]?.DeepClone();
        return o;
    }

    static string Login(Req r)
    {
        var u = U(r["user"]);
        var ok = u != null && Of(u, "password") == r["userpass"];
        if (ok)
        {
            r.SignIn(r["user"]);
            foreach (var d in Own(u, "devices").Where(d => Of(d, "DeviceID") == r["DeviceID"])) d!["LastLoginDate"] = Now;
        }
        return Json(new JsonObject { ["d"] = ok });
    }

    static string CLogin(Req r)
    {
        var u = U(r["UserID"]);
        var ok = u != null && Of(u, "password") == r["UserPass"] && U(r["UserLogin"]) != null
                 && (u["actsAs"] as JsonArray ?? []).Any(x => Is(x.ToString(), r["UserLogin"]));
        if (ok) r.SignIn(r["UserLogin"]);
        return Json(new JsonObject { ["d"] = ok });
    }

    static string UserType(Req r) => U(r["UserID"]) is { } u ? S(new JsonArray(Of(u, "type"), Of(u, "name"))) : S(new JsonArray());

    static string Menu(Req r)
    {
        var type = U(r["user_id"]) is { } u ? Of(u, "type") : r["user_type"];
        var items = Db["menus"]![type] as JsonArray ?? [];
        return S(new JsonArray(items.Select((m, i) => (JsonNode)new JsonObject
        {
            ["ServiceID"] = i + 1, ["ServiceName"] = Of(m, "ServiceName"), ["ServicePage"] = Of(m, "ServicePage"),
            ["ServiceStatus"] = true, ["ServiceTypeID"] = int.Parse(type), ["APP_ID"] = null
        }).ToArray()));
    }

    static string CheckSession(Req r) => Str(Is(r.User, r["user_id"]) ? "true" : "false");

    static string Devices(Req r) => S(Arr(U(r["UName"]) is { } u ? Own(u, "devices") : []));

    static string AddDevice(Req r)
    {
        var list = Own(U(r["UID"]), "devices");
        if (!list.Any(d => Of(d, "DeviceID") == r["DevD"]))
            list.Add(new JsonObject { ["ID"] = Next(list, "ID"), ["UserName"] = r["UID"], ["DeviceID"] = r["DevD"], ["DeviceName"] = r["DName"], ["LastLoginDate"] = Now });
        return Str("true");
    }

    static string RevokeDevice(Req r)
    {
        var owners = U(r.User) is { } u ? [u] : Users.Select(p => p.Value!.AsObject());
        foreach (var o in owners)
        {
            var list = Own(o, "devices");
            foreach (var d in list.Where(d => Of(d, "DeviceID") == r["DevD"]).ToList()) list.Remove(d);
        }
        return Str("true");
    }

    static string Term(Req r) => S(new JsonArray(Rows("terms").Take(1).Select(t => (JsonNode)new JsonObject { ["TERMCODE"] = Of(t, "TERM_CODE"), ["TERMTEXT"] = Of(t, "TERM_TEXT") }).ToArray()));

    static IEnumerable<JsonObject> MyNotifications(Req r)
        => U(r.User) is { } u ? Own(u, "notifications").Select(n => n!.AsObject()) : [];

    static string Notifications(Req r)
    {
        var list = MyNotifications(r).ToList();
        var unread = list.Count(n => !(bool)n["Status"]!);
        if (Is(r["Flag"], "count")) return S(new JsonArray(new JsonObject { ["UnReadCount"] = unread, ["NotificationImag"] = "" }));
        return S(new JsonArray(list.OrderByDescending(n => Of(n, "SentDate")).Select(n =>
        {
            var o = Pick(n, "NotificationID", "NotificationText", "Status", "SentDate", "HyperLink");
            o["UnReadCount"] = unread;
            o["BackgroundUnRead"] = (bool)n["Status"]! ? "#FFFFFF" : "#E8F4F8";
            return (JsonNode)o;
        }).ToArray()));
    }

    static string ReadNotification(Req r)
    {
        foreach (var n in MyNotifications(r).Where(n => Of(n, "NotificationID") == r["NotificationID"])) n["Status"] = true;
        return Str("true");
    }

    static string Templates(Req r)
    {
        var blocked = U(r.User) is { } u ? Own(u, "blocked").Select(x => (int)x!).ToHashSet() : [];
        return S(new JsonArray(Rows("notificationTemplates").Select(t => (JsonNode)new JsonObject
        {
            ["TemplateID"] = (int)t["TemplateID"]!, ["TemplateTitle"] = Of(t, "TemplateTitle"),
            ["UserBlockStatus"] = blocked.Contains((int)t["TemplateID"]!), ["IsToggledUserBlockStatus"] = false
        }).ToArray()));
    }

    static string BlockTemplate(Req r)
    {
        var u = U(r.User);
        if (u == null || !Rows("notificationTemplates").Any(t => Of(t, "TemplateID") == r["TemplateID"])) return Str("false");
        var list = Own(u, "blocked");
        foreach (var x in list.Where(x => x.ToString() == r["TemplateID"]).ToList()) list.Remove(x);
        if (Is(r["BlockStatus"], "True")) list.Add(r.Int("TemplateID"));
        return Str("true");
    }
}
