// Stand-in for the university's web services: public, admission and clinic methods.
using System.Globalization;
using System.Security;
using System.Text.Json.Nodes;

namespace UniversityServices;

public static partial class Server
{
    static string applicant;

    static string News(Req r)
    {
        var ch = Db["newsChannel"]!;
        var items = Rows("news").OrderByDescending(n => Of(n, "date")).Select(n =>
            $"<item><title>{SecurityElement.Escape(Of(n, "title"))}</title><link>{SecurityElement.Escape($"http://{r.Host}/news?Site_ID={Of(n, "site")}&Lng=AR&CID={Of(n, "id")}")}</link>" +
            $"<description>{SecurityElement.Escape(Of(n, "summary"))}</description><imageLink>{SecurityElement.Escape(Of(n, "image"))}</imageLink><addedDate>{Of(n, "date")}</addedDate></item>");
        return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<rss version=\"2.0\"><channel>" +
               string.Concat(new[] { "title", "link", "description", "copyright", "ttl" }.Select(k => $"<{k}>{SecurityElement.Escape(Of(ch, k))}</{k}>")) +
               string.Concat(items) + "</channel></rss>";
    }

    static string NewsDetails(Req r) => S(Arr(Rows("news").Where(n => Of(n, "id") == r["Content_ID"])
        .Select(n => new JsonObject { ["Title"] = Of(n, "title"), ["Content"] = Of(n, "content"), ["Added_Date"] = Of(n, "date") })));

    static string SiteMap(Req r) => S(Arr(Rows("sites").Where(s => r["parent_id"] == "" || Of(s, "PSite_ID") == r["parent_id"])));

    static string Contacts(Req r) => S(Arr(Rows("contacts").Where(c => (r["Site_ID"] is "" or "-1" || Of(c, "Site_ID") == r["Site_ID"])
            && (r["Name"] == "" || Of(c, "Name").Contains(r["Name"], StringComparison.OrdinalIgnoreCase)) && (r["Ext"] == "" || Of(c, "Telephone").Contains(r["Ext"])))
        .Select(c => { var o = Pick(c, "Name", "Telephone", "Email", "ImgLink"); o["Site_Name"] = Of(Rows("sites").FirstOrDefault(s => Of(s, "Site_ID") == Of(c, "Site_ID")), "Site_Name"); return o; })));

    static bool Mail(string s) => s.Contains('@') && s.Contains('.');

    static string ContactUs(Req r)
    {
        if (r["Name"] == "" || !Mail(r["Email"]) || r["Msg"] == "") return Str("false");
        List("contactMessages").Add(new JsonObject { ["Name"] = r["Name"], ["Email"] = r["Email"], ["Msg"] = r["Msg"], ["date"] = Now });
        return Str("true");
    }

    static string FaqSites(Req r) => S(Table(Rows("faq").Select(f => Pick(f, "site_id", "Site_name"))));
    static IEnumerable<JsonObject> Questions => Rows("faq").SelectMany(f => Own(f, "questions")).Select(q => q!.AsObject());

    static string FaqQuestions(Req r) => S(Table(Rows("faq").Where(f => Of(f, "site_id") == r["SiteID"]).SelectMany(f => Own(f, "questions"))
        .Select(q => Pick(q!, "faq_id", "faq_qus", "group_name", "catogary"))));

    static string FaqQuestion(Req r) => S(Table(Questions.Where(q => Of(q, "faq_id") == r["QuestID"])
        .Select(q => { var o = Pick(q, "faq_id", "faq_qus", "faq_anws", "group_name", "catogary"); o["faq_anws"] ??= Of(Db["texts"], "faqPending"); return o; })));

    static string AddQuestion(Req r)
    {
        var site = Rows("faq").FirstOrDefault(f => Of(f, "site_id") == r["SiteID"]);
        if (site == null && Rows("sites").FirstOrDefault(s => Of(s, "Site_ID") == r["SiteID"]) is { } map)
            List("faq").Add(site = new JsonObject { ["site_id"] = r["SiteID"], ["Site_name"] = Of(map, "Site_Name"), ["questions"] = new JsonArray() });
        if (site == null || r["Quest"] == "" || r["Name"] == "" || !Mail(r["Email"])) return Str("false");
        Own(site, "questions").Add(new JsonObject
        {
            ["faq_id"] = Questions.Max(q => (int)q["faq_id"]!) + 1, ["faq_qus"] = r["Quest"], ["faq_anws"] = null, ["group_name"] = Of(site, "Site_name"),
            ["catogary"] = r["CatID"], ["Name"] = r["Name"], ["Email"] = r["Email"], ["MobileNo"] = r["MobileNo"], ["EmpNo"] = r["EmpNo"]
        });
        return Str("true");
    }

    static Func<Req, string> Enquiry(string table, bool latest) => r =>
    {
        var steps = ETrans.Where(t => Of(t, "U_NO") == r["uno"] && Of(t, "U_YEAR") == r["uyear"] && Of(t, "TABLENAME") == table).OrderBy(t => int.Parse(Of(t, "TRANS_NO"))).ToList();
        var t = latest ? steps.LastOrDefault() : steps.FirstOrDefault();
        if (t == null) return S(Table([]));
        var dept = Db["depts"]![Of(t, "DEPT_CODE1")];
        return S(Table([new JsonObject { ["DEPT_NAME"] = Of(dept, "name"), ["SECT_NAME"] = Of(dept?["sects"], Of(t, "SECT_CODE1")), ["UX_DATE"] = Of(t, "UX_DATE") }]));
    };

    static string Research(Req r)
    {
        var types = r["ResTypeCBL"].Split(',', StringSplitOptions.RemoveEmptyEntries);
        var labels = Db["researchLabels"]!.AsObject();
        return S(Table(Rows("research").Where(x =>
                (r["ResTitleTB"] == "" || (Of(x, "Rsrch_TtlA") + " " + Of(x, "Rsrch_TtlE")).Contains(r["ResTitleTB"], StringComparison.OrdinalIgnoreCase))
                && (r["ResResearcherTB"] == "" || Of(x, "Dr_Name").Contains(r["ResResearcherTB"])) && (r["ResSiteDDL"] is "" or "-1" || Of(x, "Site_ID") == r["ResSiteDDL"])
                && (types.Length == 0 || types.Contains(Of(x, "Type"))) && (r["ResYearTB"] == "" || Of(x, "Research_Date").StartsWith(r["ResYearTB"]) || Of(x, "Research_DateAD").StartsWith(r["ResYearTB"])))
            .Select(x =>
            {
                var o = x.DeepClone().AsObject();
                foreach (var l in labels) o[l.Key] = l.Value!.DeepClone();
                o["Type_Name"] = Of(Db["researchTypes"], Of(x, "Type"));
                return o;
            })));
    }

    static string Version(Req r) => S(Arr([Db["version"]]));

    static JsonObject Applicant => applicant == null ? null : Db["applicants"]![applicant]?.AsObject();

    static string AdmissionLogin(Req r)
    {
        var a = Db["applicants"]![r["ID_NUMBER"]];
        var ok = a != null && Of(a, "password") == r["PASSWORD"];
        if (ok) applicant = r["ID_NUMBER"];
        return Xml("string", Json(new JsonArray(ok ? Of(Db["texts"], "admissionWelcome") + " " + Of(a, "name") : "0", ok ? r["ID_NUMBER"] : Of(Db["texts"], "admissionWrong"))));
    }

    static Func<Req, string> ApplicantList(string k) => r => S(Arr(Applicant is { } a ? Own(a, k) : []));

    static string FollowUp(Req r)
    {
        var a = Applicant;
        if (a == null) return S(new JsonArray());
        var steps = Own(a, "steps").Select(s => (JsonNode)s!.DeepClone()).ToList();
        var confirm = Db["confirmStep"]!.DeepClone();
        if ((bool)a["confirmed"]!) confirm["STATUS"] = "Done";
        steps.Add(confirm);
        return S(new JsonArray(steps.ToArray()));
    }

    static string CanConfirm(Req r)
    {
        var a = Applicant;
        var can = a != null && (bool)a["accepted"]! && !(bool)a["confirmed"]!;
        return Xml("string", Json(new JsonArray(can ? "1" : "0", Of(Db["texts"], a == null ? "admissionLogin" : can ? "admissionCan" : (bool)a["confirmed"]! ? "admissionDone" : "admissionNotAccepted"))));
    }

    static string DoConfirm(Req r)
    {
        var a = Applicant;
        var ok = a != null && (bool)a["accepted"]! && !(bool)a["confirmed"]!;
        if (ok) a["confirmed"] = true;
        return Xml("string", Json(new JsonArray(ok ? "1" : "0", Of(Db["texts"], ok ? "admissionDone" : "admissionNotAccepted"))));
    }

    static string ConfirmMsg(Req r)
    {
        var a = Applicant;
        if (a == null) return S(new JsonArray());
        var done = (bool)a["confirmed"]!;
        return S(new JsonArray(new JsonObject
        {
            ["Msg1"] = Of(a, "name") + " - " + Of(Own(a, "choices").FirstOrDefault(), "CHOICE_NAME"),
            ["Msg2"] = Of(Db["texts"], done ? "admissionDone" : (bool)a["accepted"]! ? "admissionCan" : "admissionNotAccepted"), ["Complite"] = done ? "1" : "0"
        }));
    }

    static string Duration(Req r) => Xml("string", Applicant is { } a ? Of(Db["texts"], "admissionDeadline") + " " + Of(a, "deadline") : "");

    static IEnumerable<JsonObject> Patients => Rows("patients");
    static JsonObject MainPatient(Req r) => Patients.FirstOrDefault(p => Is(Of(p, "user"), r.User));
    static JsonObject Patient(Req r, string id) => id == "-1" ? MainPatient(r) : Family(r).FirstOrDefault(p => Of(p, "PatientID") == id);
    static IEnumerable<JsonObject> Family(Req r) => MainPatient(r) is { } m ? Patients.Where(p => p == m || Of(p, "main") == Of(m, "PatientID")) : [];
    static JsonObject Doctor(int id) => Rows("clinicDoctors").FirstOrDefault(d => (int)d["ServiceProviderID"]! == id);
    static DateTime Day(string s) => DateTime.ParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture);
    static int QueueId(JsonObject dr, DateTime day, int shift) => (day - Epoch).Days * 1000 + (int)dr["ServiceProviderID"]! * 10 + shift;
    static (JsonObject dr, DateTime day, JsonObject shift) Queue(int q) => (Doctor(q % 1000 / 10), Epoch.AddDays(q / 1000), Doctor(q % 1000 / 10)?["shifts"]!.AsArray().FirstOrDefault(s => (int)s!["No"]! == q % 10)?.AsObject());
    static IEnumerable<JsonObject> Reservations => Rows("reservations").Where(x => Of(x, "status") != "Deleted");
    static string Hm(TimeSpan t) => t.ToString(@"hh\:mm\:ss");

    static IEnumerable<(int no, TimeSpan from, TimeSpan to)> Slots(JsonObject dr, JsonObject shift)
    {
        var from = TimeSpan.Parse(Of(shift, "from"));
        var step = TimeSpan.FromMinutes((int)dr["slotMinutes"]!);
        for (var i = 1; from + step * i <= TimeSpan.Parse(Of(shift, "to")); i++) yield return (i, from + step * (i - 1), from + step * i);
    }

    static void Seed()
    {
        foreach (var x in Rows("reservations").Where(x => x["inDays"] != null))
            x["QueuID"] = QueueId(Doctor((int)x["doctor"]!), DateTime.Today.AddDays((int)x["inDays"]!), (int)x["shift"]!);
    }

    static string PatientInfo(Req r) => S(Arr(MainPatient(r) is { } p ? [Pick(p, "PatientID", "NumberID", "Code", "FKGender", "CardID", "FullName", "Mobile", "Password")] : []));
    static string FamilyList(Req r) => S(Arr(Family(r).Where(p => p["main"] != null).Select(p => { var o = p.DeepClone().AsObject(); o.Remove("visits"); return o; })));

    static JsonObject QueueRow(JsonObject x)
    {
        var (dr, day, shift) = Queue((int)x["QueuID"]!);
        var status = Rows("reservationStatuses").First(s => Of(s, "en") == Of(x, "status"));
        var before = Reservations.Count(o => (int)o["QueuID"]! == (int)x["QueuID"]! && (int)o["order"]! < (int)x["order"]!);
        var p = Patients.First(p => Of(p, "PatientID") == Of(x, "PatientID"));
        return new JsonObject
        {
            ["ReservationCode"] = (int)x["ReservationID"]! + 100000, ["WorkingHourPolicyID"] = (int)dr!["ServiceProviderID"]!, ["ShiftID"] = (int)shift!["No"]!,
            ["Title"] = Of(p, "FullName"), ["WorkingHourPolicyNameAr"] = Of(shift, "ShiftName"), ["WorkingHourPolicyNameEn"] = Of(shift, "ShiftNameEn"), ["Qwait"] = before,
            ["FKService"] = (int)dr["ServiceID"]!, ["DrNameAr"] = Of(dr, "ServiceProviderName"), ["DrNameEn"] = Of(dr, "NameEn"), ["ServiceNameAr"] = Of(dr, "ServiceName"),
            ["ServiceNameEn"] = Of(dr, "ServiceNameEn"), ["SlotID"] = (int)x["SlotNo"]!, ["FKReservationStatus"] = (int)status["id"]!, ["PationtID"] = (int)x["PatientID"]!,
            ["QueuDate"] = day.ToString("yyyy-MM-dd"), ["ReservationStartTime"] = day.ToString("yyyy-MM-dd") + "T" + Of(x, "from"),
            ["ReservationEndTime"] = day.ToString("yyyy-MM-dd") + "T" + Of(x, "to"), ["SlotNo"] = (int)x["SlotNo"]!, ["ReservationID"] = (int)x["ReservationID"]!,
            ["ReservationStatusNameAr"] = Of(status, "ar"), ["ReservationStatusNameEn"] = Of(status, "en"), ["RType"] = (int)x["RType"]!, ["QueuID"] = (int)x["QueuID"]!,
            ["CaseColor"] = Of(status, "color"), ["WaitNo"] = before + 1
        };
    }

    static IEnumerable<JsonObject> PatientReservations(Req r, bool all) =>
        (r["ID"] == "-1" && all ? Family(r) : Patient(r, r["ID"]) is { } p ? [p] : []).SelectMany(p => Reservations.Where(x => Of(x, "PatientID") == Of(p, "PatientID")))
        .Where(x => all ? Queue((int)x["QueuID"]!).day >= DateTime.Today : Queue((int)x["QueuID"]!).day == DateTime.Today).OrderBy(x => (int)x["QueuID"]! / 1000).ThenBy(x => Of(x, "from"));

    static string PatientQueue(Req r) => S(Arr(PatientReservations(r, false).Select(QueueRow)));
    static string AllPatientQueue(Req r) => S(Arr(PatientReservations(r, true).Select(QueueRow)));

    static string Waiting(Req r)
    {
        var mine = Reservations.FirstOrDefault(x => Of(x, "QueuID") == r["QueuID"] && Patient(r, r["ID"]) is { } p && Of(x, "PatientID") == Of(p, "PatientID"));
        return S(new JsonArray(new JsonObject { ["WaitingNo"] = mine == null ? 0 : Reservations.Count(o => Of(o, "QueuID") == r["QueuID"] && (int)o["order"]! < (int)mine["order"]!) }));
    }

    static string Visits(Req r) => S(Arr(Patient(r, r["ID"]) is { } p ? Own(p, "visits").Select(v =>
    {
        var o = v!.DeepClone().AsObject();
        o["PatientID"] = (int)p["PatientID"]!;
        o["FKPatient"] = (int)p["PatientID"]!;
        o["FullName"] = Of(p, "FullName");
        return (JsonNode)o;
    }) : []));

    static string ClinicDepts(Req r) => S(Arr(Rows("clinicDepts")));
    static string ClinicDoctors(Req r) => S(Arr(Rows("clinicDoctors").Where(d => Of(d, "FKOrganization") == r["DepID"]).Select(d => Pick(d, "FKOrganization", "ServiceProviderID", "ServiceProviderName", "ServiceName", "ServiceID"))));

    static bool Works(JsonObject dr, DateTime d) => dr["days"]!.AsArray().Any(x => x.ToString() == Days[((int)d.DayOfWeek + 1) % 7]);

    static bool Free(JsonObject dr, DateTime d) => dr["shifts"]!.AsArray().Any(s =>
    {
        var q = QueueId(dr, d, (int)s!["No"]!);
        var taken = Reservations.Count(x => (int)x["QueuID"]! == q);
        return (int)dr["queueType"]! == 4 ? taken < (int)dr["capacity"]! : taken < Slots(dr, s.AsObject()).Count();
    });

    static string ClinicCalendar(Req r)
    {
        var dr = Doctor(r.Int("DrID"));
        if (dr == null || r.Int("Year") < 1 || r.Int("Month") is < 1 or > 12) return S(new JsonArray());
        var first = new DateTime(r.Int("Year"), r.Int("Month"), 1);
        return S(Arr(Enumerable.Range(0, DateTime.DaysInMonth(first.Year, first.Month)).Select(i => first.AddDays(i)).Where(d => Works(dr, d))
            .Select(d => new JsonObject { ["theDay"] = d.ToString("yyyy-MM-dd"), ["Status"] = d > DateTime.Today && Free(dr, d) })));
    }

    static string AllowedPatients(Req r)
    {
        var dr = Doctor(r.Int("DrID"));
        var rows = dr == null ? [] : Family(r).Where(p => Of(dr, "gender") == "" || Of(p, "FKGender") == Of(dr, "gender")).Select(p => new JsonObject
            { ["PatientID"] = (int)p["PatientID"]!, ["FullName"] = Of(p, "FullName"), ["Relation"] = p["main"] == null ? Of(Db["texts"], "self") : Of(p, "Relation") }).ToArray();
        return rows.Length == 0 ? S(null) : S(Arr(rows));
    }

    static string QueueType(Req r) => Str(Doctor(r.Int("DrID")) is { } dr && Works(dr, Day(r["InDate"])) ? Of(dr, "queueType") : "0");

    static string WalkIn(Req r)
    {
        var dr = Doctor(r.Int("DrID"));
        if (dr == null) return S(new JsonArray());
        var day = Day(r["InDate"]);
        return S(Arr(dr["shifts"]!.AsArray().Select(s => new JsonObject
        {
            ["No"] = (int)s!["No"]!, ["ShiftName"] = Of(s, "ShiftName"), ["QueuID"] = QueueId(dr, day, (int)s["No"]!), ["FromTO"] = Of(s, "from") + " - " + Of(s, "to"),
            ["ReservationKey"] = QueueId(dr, day, (int)s["No"]!) + "-W"
        })));
    }

    static string SlotList(Req r)
    {
        var dr = Doctor(r.Int("DrID"));
        if (dr == null) return S(new JsonArray(new JsonArray()));
        var day = Day(r["InDate"]);
        return S(new JsonArray(Arr(dr["shifts"]!.AsArray().SelectMany(s => Slots(dr, s!.AsObject()).Select(x =>
        {
            var q = QueueId(dr, day, (int)s["No"]!);
            return new JsonObject
            {
                ["No"] = x.no, ["From"] = Hm(x.from), ["To"] = Hm(x.to), ["Status"] = !Reservations.Any(o => (int)o["QueuID"]! == q && (int)o["SlotNo"]! == x.no),
                ["QueuID"] = q, ["ReservationKey"] = q + "-" + x.no
            };
        })))));
    }

    static string Book(Req r, int slot)
    {
        var q = r.Int("QueuID");
        var (dr, day, shift) = Queue(q);
        var p = Patients.FirstOrDefault(x => Of(x, "PatientID") == r["PaitentID"]);
        var result = 0;
        var range = slot > 0 && shift != null ? Slots(dr, shift).FirstOrDefault(s => s.no == slot) : default;
        var week = Reservations.Count(x => Of(x, "PatientID") == r["PaitentID"] && Math.Abs((Queue((int)x["QueuID"]!).day - day).Days) < 7);
        if (dr == null || shift == null || p == null || day <= DateTime.Today || (slot > 0 && range.no == 0)) result = 5;
        else if (Reservations.Any(x => (int)x["QueuID"]! == q && Of(x, "PatientID") == r["PaitentID"])) result = 1;
        else if (Reservations.Any(x => Of(x, "PatientID") == r["PaitentID"] && Queue((int)x["QueuID"]!).day == day)) result = 6;
        else if (slot > 0 && Reservations.Any(x => (int)x["QueuID"]! == q && (int)x["SlotNo"]! == slot)) result = 2;
        else if (slot == 0 && Reservations.Count(x => (int)x["QueuID"]! == q) >= (int)dr["capacity"]!) result = 4;
        else if (week >= (int)Db["weeklyMax"]!) result = 7;
        var id = Next(List("reservations"), "ReservationID");
        var from = slot > 0 || shift == null ? range.from : TimeSpan.Parse(Of(shift, "from"));
        var to = slot > 0 || shift == null ? range.to : TimeSpan.Parse(Of(shift, "to"));
        if (result == 0)
            List("reservations").Add(new JsonObject
            {
                ["ReservationID"] = id, ["PatientID"] = (int)p!["PatientID"]!, ["QueuID"] = q, ["SlotNo"] = slot, ["RType"] = slot > 0 ? 1 : 4, ["from"] = Hm(from), ["to"] = Hm(to),
                ["order"] = slot > 0 ? slot : 1000 + id, ["status"] = slot > 0 ? "Confirmed" : "Waiting Cofirmation"
            });
        return S(new JsonObject
        {
            ["m_QueuID"] = q, ["m_SlotNo"] = slot, ["m_PationtID"] = r.Int("PaitentID"), ["m_inDate"] = day.ToString("yyyy-MM-ddT00:00:00"), ["m_timeFrom"] = Hm(from),
            ["m_timeTo"] = Hm(to), ["m_ResID"] = result == 0 ? id : 0, ["Result"] = result, ["m_PName"] = Of(p, "FullName"),
            ["m_Prelation"] = p?["main"] == null ? Of(Db["texts"], "self") : Of(p, "Relation"), ["m_ShName"] = Of(shift, "ShiftName"), ["m_DrName"] = Of(dr, "ServiceProviderName"),
            ["m_DepName"] = Of(Rows("clinicDepts").FirstOrDefault(d => Of(d, "OrganizationID") == Of(dr, "FKOrganization")), "OrganizationName")
        });
    }
}
