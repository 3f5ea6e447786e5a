// Stand-in for the university's web services: employee methods (circulars, e-transactions, personal info, salary, vacations, e-forms, Marz).
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace UniversityServices;

public static partial class Server
{
    static readonly UmAlQuraCalendar Hijri = new();

    static string Pdf(string text)
    {
        var line = new string(text.Where(ch => ch < 128).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        var content = "BT /F1 14 Tf 72 720 Td (" + line + ") Tj ET";
        string[] objs =
        [
            "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>", "<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream"
        ];
        var sb = new StringBuilder("%PDF-1.4\n");
        var offsets = objs.Select((o, i) => { var at = sb.Length; sb.Append($"{i + 1} 0 obj\n{o}\nendobj\n"); return at; }).ToList();
        var xref = sb.Length;
        sb.Append($"xref\n0 {objs.Length + 1}\n0000000000 65535 f \n");
        foreach (var at in offsets) sb.Append($"{at:D10} 00000 n \n");
        sb.Append($"trailer\n<< /Size {objs.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF");
        return Xml("base64Binary", Convert.ToBase64String(Encoding.ASCII.GetBytes(sb.ToString())));
    }

    static string CircularList(string type) => type == "2" ? "decisions" : "circulars";
    static string Pre(string type) => type == "2" ? "g_" : "t_";

    static string Circulars(Req r)
    {
        var p = Pre(r["tamemGararType"]);
        var date = new[] { "s_year", "s_month", "s_day" }.Select(k => int.TryParse(r[k], out var n) ? n : 0).ToArray();
        var rows = Rows(CircularList(r["tamemGararType"])).Where(c => date[0] == 0 || Of(c, p + "date").Split('/').Select(int.Parse).SequenceEqual(date))
            .OrderByDescending(c => Of(c, p + "date")).ToArray();
        return S(Table(rows));
    }

    static string CircularFile(Req r)
    {
        var p = Pre(r["tamemGararType"]);
        var c = Rows(CircularList(r["tamemGararType"])).FirstOrDefault(x => Of(x, p + "Serial") == r["Serial"]);
        return c == null ? Xml("base64Binary", "") : Pdf((p == "g_" ? "Decision " : "Circular ") + Of(c, p + "no") + " - " + Of(c, p + "date"));
    }

    static JsonObject Employee(string empNo) => Users.Select(p => p.Value!.AsObject()).FirstOrDefault(u => Of(u, "empNo") == empNo);
    static string EmpId(JsonObject e) => Users.First(p => p.Value == e).Key;
    static IEnumerable<JsonObject> ETrans => Rows("etrans");

    static JsonObject ETransRow(JsonObject t)
    {
        var o = new JsonObject();
        foreach (var k in new[] { "U_NO", "UX_DATE", "U_SUBJ", "SENDER_DEPT", "SENDERNAME", "U_YEAR", "TRANS_NO", "DEPT_CODE", "OWNER_DEPT", "DEPT_CODE1", "SECT_CODE1", "TABLENAME",
                     "UX_SENDER_NUM", "UX_SENDER_FIRST", "UX_SENDER_FATHER", "UX_SENDER_GFATHER", "UX_SENDER_FAMILY" }) o[k] = Of(t, k);
        o["Duration"] = ((int)(DateTime.Today - DateTime.Parse(Of(t, "UX_DATE"), CultureInfo.InvariantCulture)).TotalDays).ToString();
        o["COMMENT"] = Own(t, "notes").Select(n => Of(n, "text")).LastOrDefault() ?? "";
        return o;
    }

    static JsonObject FindETrans(Req r) => ETrans.FirstOrDefault(t => Of(t, "U_NO") == r["U_NO"] && Of(t, "U_YEAR") == r["U_YEAR"] && Of(t, "TRANS_NO") == r["TRANS_NO"]
                                                                   && (r["TABLENAME"] == "" || Of(t, "TABLENAME") == r["TABLENAME"]));

    static string UserETrans(Req r) => S(Arr(ETrans.Where(t => Is(Of(t, "to"), r.User) && Of(t, "state") == "new").OrderByDescending(t => Of(t, "UX_DATE")).Select(ETransRow)));
    static string ETransDetails(Req r) => S(Arr(FindETrans(r) is { } t ? [ETransRow(t)] : []));

    static string ETransComment(Req r) => S(Arr(FindETrans(r) is { } t
        ? Own(t, "notes").Reverse().Select(n => new JsonObject { ["LINE1"] = Of(n, "name") + ": " + Of(n, "text") })
        : []));

    static string ETransAttachments(Req r) => S(Arr(FindETrans(r) is { } t ? Own(t, "attachments").Select(a => (JsonNode)a) : []));
    static string Procedures(Req r) => S(Arr(Rows("procedures")));

    static string ETransEmployees(Req r) => S(Arr(Users.Select(p => p.Value!.AsObject())
        .Where(u => Of(u, "dept") == r["DEPT_CODE1"] && (r["SECT_CODE1"] == "" || Of(u, "sect") == r["SECT_CODE1"]) && !Is(EmpId(u), r.User))
        .Select(u => new JsonObject { ["EMP_NO"] = Of(u, "empNo"), ["FULLNAME"] = Of(u, "name"), ["Employee_Name"] = Of(u, "name"), ["DEPT_NAME_A"] = Of(Db["depts"]![Of(u, "dept")], "name") })));

    static IEnumerable<JsonObject> Managers => Users.Select(p => p.Value!.AsObject()).Where(u => u["manager"] is JsonValue v && (bool)v);

    static IEnumerable<JsonObject> DeptManagers(Req r) => Managers.Where(m => Of(m, "dept") == r["DEPT_CODE1"] && !Is(EmpId(m), r.User));

    static string CheckManagers(Req r) => Xml("string", DeptManagers(r).Any() ? "true" : "false");

    static string ETransManagers(Req r) => S(Arr(DeptManagers(r).Select(m => new JsonObject { ["EMPLOYEE_NO"] = Of(m, "empNo"), ["Employee_Name"] = Of(m, "name"), ["FULLNAME"] = Of(m, "name") })));

    static string ManagersColleagues(Req r) => S(Arr(Managers.Where(m => Managers.Any(me => Is(EmpId(me), r.User)) && Of(m, "dept") != Of(U(r.User), "dept"))
        .Select(m => new JsonObject { ["EMP_NO"] = Of(m, "empNo"), ["FULLNAME"] = Of(m, "name") })));

    static string ETransFile(Req r)
    {
        var a = ETrans.SelectMany(t => Own(t, "attachments")).FirstOrDefault(x => Of(x, "ATTCH_ID") == r["ATTCH_ID"] && Of(x, "ATTCH_VERSION") == r["ATTCH_VERSION"]);
        return a == null ? Xml("base64Binary", "") : Pdf(Of(a, "ATTCH_NAME"));
    }

    static string Act(bool ok, string text) => S(new JsonArray(ok ? "1" : "0", Of(Db["texts"], text)));

    static JsonObject Holding(Req r) => FindETrans(r) is { } t && Is(Of(t, "to"), r.User) && Of(t, "state") == "new" ? t : null;

    static void Note(JsonObject t, string by, string text)
    {
        if (text != "") Own(t, "notes").Add(new JsonObject { ["name"] = Of(U(by), "name"), ["text"] = text, ["date"] = Now });
    }

    static string ETransKnown(Req r)
    {
        var t = Holding(r);
        if (t != null) t["state"] = "known";
        return Act(t != null, t != null ? "done" : "notAllowed");
    }

    static JsonObject Route(JsonObject t, string from, string to)
    {
        var me = U(from)!;
        var copy = t.DeepClone().AsObject();
        copy["TRANS_NO"] = (ETrans.Where(x => Of(x, "U_NO") == Of(t, "U_NO") && Of(x, "U_YEAR") == Of(t, "U_YEAR")).Max(x => int.Parse(Of(x, "TRANS_NO"))) + 1).ToString();
        copy["from"] = from;
        copy["to"] = to;
        copy["state"] = "new";
        copy["UX_DATE"] = DateTime.Today.ToString("yyyy-MM-dd");
        copy["SENDERNAME"] = Of(me, "name");
        copy["SENDER_DEPT"] = Of(Db["depts"]![Of(me, "dept")], "name");
        copy["DEPT_CODE"] = Of(U(to), "dept");
        copy["DEPT_CODE1"] = Of(U(to), "dept");
        copy["SECT_CODE1"] = Of(U(to), "sect");
        List("etrans").Add(copy);
        return copy;
    }

    static string ETransReply(Req r)
    {
        var t = Holding(r);
        if (t == null || !Rows("procedures").Any(p => Of(p, "Procedure_ID") == r["Procedure_ID"])) return Act(false, "notAllowed");
        Note(t, r.User, r["Notes"]);
        t["state"] = "replied";
        if (U(Of(t, "from")) != null) Route(t, r.User, Of(t, "from"));
        return Act(true, "done");
    }

    static string ETransTransfer(Req r)
    {
        var t = Holding(r);
        var to = r.All("EMP_NO").Select(Employee).Where(e => e != null).ToList();
        if (t == null || to.Count == 0) return Act(false, "notAllowed");
        Note(t, r.User, r["Notes"]);
        t["state"] = "forwarded";
        foreach (var e in to) Route(t, r.User, EmpId(e));
        return Act(true, "done");
    }

    static string Correspondence(Req r, bool incoming) => S(Table(ETrans.Where(t => Is(Of(t, incoming ? "to" : "from"), r.User)).OrderByDescending(t => Of(t, "UX_DATE")).Select(ETransRow)));

    static JsonObject Staff(Req r) => U(r.User) is { } u && u["staff"] is JsonObject s ? s : null;

    static string Info(Req r, params string[] keys) => Staff(r) is { } s ? S(Table([Pick(s, keys)])) : S(Table([]));

    static string EditInfo(Req r, params (string form, string field)[] map)
    {
        var s = Staff(r);
        if (s == null) return Str("false");
        foreach (var (form, field) in map) s[field] = r[form];
        return Str("true");
    }

    static string Salary(Req r)
    {
        var u = U(r.User);
        if (u == null || !r["Email"].Contains('@') || r["ToWhom"] == "") return "<string xmlns=\"http://tempuri.org/\">false</string>";
        Own(u, "salaryRequests").Add(new JsonObject { ["Email"] = r["Email"], ["ToWhom"] = r["ToWhom"], ["date"] = Now });
        return Str("1");
    }

    static string Vacations(Req r, string state)
    {
        var s = Staff(r);
        return S(Table(s == null ? [] : Own(s, "vacations").Where(v => state == "process" ? Of(v, "STATUS") == "P" : Of(v, "STATUS") != "P")));
    }

    static string RequestVacation(Req r)
    {
        var s = Staff(r);
        var parts = r["start_Date"].Split('/').Select(x => int.TryParse(x, out var n) ? n : 0).ToArray();
        var balance = s == null ? 0 : (int)s["vacationBalance"]!;
        if (s == null || parts.Length != 3 || parts[0] is < 1400 or > 1490 || parts[1] is < 1 or > 12 || parts[2] < 1 || parts[2] > Hijri.GetDaysInMonth(parts[0], parts[1])
            || !int.TryParse(r["period"], out var days) || days <= 0)
            return S(new JsonArray(Of(Db["texts"], "vacationInvalid")));
        if (days > balance) return S(new JsonArray(Of(Db["texts"], "vacationBalance")));
        var start = Hijri.ToDateTime(parts[0], parts[1], parts[2], 0, 0, 0, 0);
        string H(DateTime d) => $"{Hijri.GetYear(d)}/{Hijri.GetMonth(d):00}/{Hijri.GetDayOfMonth(d):00}";
        s["vacationBalance"] = balance - days;
        Own(s, "vacations").Add(new JsonObject
        {
            ["VAC_START_DATE"] = H(start), ["VAC_END_DATE"] = H(start.AddDays(days - 1)), ["EMRG_VAC_BY_YEAR"] = 0, ["VAC_PERIOD"] = days, ["STATUS"] = "P",
            ["STATUS_TEXT"] = Of(Db["texts"], "vacationProcess"), ["CREATE_DATE"] = H(DateTime.Today)
        });
        return Str("true");
    }

    static string EForm(Req r, string form, bool ok, string notes)
    {
        var s = Staff(r);
        if (s == null || !ok) return Str("false");
        var list = Own(s, "eforms");
        list.Add(new JsonObject
        {
            ["SERVICEID"] = Next(list, "SERVICEID"), ["USERRECIEVERNO"] = Of(U(r.User), "empNo"), ["SERVICEWFDATE"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm"),
            ["NOTES"] = notes, ["DESCRIPTION"] = Of(Db["texts"], form), ["DESCRIPTIONFORM"] = Of(Db["texts"], form), ["STATUS"] = Of(Db["texts"], "eformNew")
        });
        return Str("true");
    }

    static string Permission(Req r) => EForm(r, "permission", r["PDate"] != "" && DateTime.TryParse(r["OutTime"], out var o) && DateTime.TryParse(r["INTime"], out var i) && o > i,
        r["PDate"] + " " + r["OutTime"] + "-" + r["INTime"] + " " + r["Note"]);

    static string Visa(Req r) => EForm(r, "visa", r["IssueOrCancellationOfVisa"] == "2" ? r["VisaNo"] != "" : r["PassportNumber"] != "" && r["DurationOfTheVisa"] != "",
        r["PassportNumber"] + " " + r["Decisions"] + " " + r["proganjz"] + " " + r["Note"]);

    static string EFormHistory(Req r) => S(Table(Staff(r) is { } s ? Own(s, "eforms").Reverse() : [], "Table1"));
    static string EFormDecisions(Req r) => S(Table(Rows("eformDecisions").Where(d => Is(Of(d, "EMP_NO"), Of(U(r.User), "empNo")))));

    static string MarzPositions(Req r) => S(Table(Rows("marzPositions").Where(p => Is(Of(p, "user"), r.Id("User_Name"))).Select(p => Pick(p, "id", "Title"))));
    static string MarzTasks(Req r) => S(Table(Rows("marzTasks").Where(t => Of(t, "position") == r["User_Name"]).Select(t => Pick(t, "id", "Title", "Task"))));
    static string MarzTask(Req r) => S(Table(Rows("marzTasks").Where(t => Of(t, "id") == r["TID"]).Select(t => Pick(t, "Completed", "ItemStatusName", "EStartDate", "EEndDate", "TypeName", "Weight", "UsedDistWeight"))));
}
