// Stand-in for the university's web services: student and doctor methods (schedules, transcript, GPA, attendance, finance, exams, requests).
using System.Globalization;
using System.Text.Json.Nodes;

namespace UniversityServices;

public static partial class Server
{
    static readonly string[] Days = ["SATURDAY", "SUNDAY", "MONDAY", "TUESDAY", "WEDNESDAY", "THURSDAY", "FRIDAY"];
    static readonly DateTime Epoch = new(2024, 1, 1);

    static JsonObject Course(JsonNode sec) => Db["courses"]![Of(sec, "COURSE")]!.AsObject();
    static string TermText(string code) => Of(Rows("terms").FirstOrDefault(t => Of(t, "TERM_CODE") == code), "TERM_TEXT");
    static string CurrentTerm => Of(List("terms")[0], "TERM_CODE");
    static IEnumerable<JsonObject> Sections => Rows("sections");
    static JsonObject Section(string crn, string term) => Sections.FirstOrDefault(s => Of(s, "CRN") == crn && (term == "" || Of(s, "TERM") == term));
    static JsonObject SectionByItem(string term, string item) => Sections.FirstOrDefault(s => Of(s, "TERM") == term && Of(s, "ITEM_CODE") == item);
    static IEnumerable<JsonObject> StudentSections(string id) => Sections.Where(s => Of(s, "TERM") == CurrentTerm && s["students"]!.AsArray().Any(x => Is(x.ToString(), id)));
    static IEnumerable<JsonObject> DoctorSections(string id) => Sections.Where(s => Of(s, "TERM") == CurrentTerm && Is(Of(s, "doctor"), id));
    static bool Meets(JsonNode sec, DateTime d) => sec["days"]!.AsArray().Any(x => x.ToString() == Days[((int)d.DayOfWeek + 1) % 7]);
    static IEnumerable<DateTime> SessionDates(JsonNode sec) => Enumerable.Range(0, 28).Select(i => DateTime.Today.AddDays(i - 27)).Where(d => Meets(sec, d));
    static double Points(string grade) => (double)Db["gradePoints"]![grade]!;
    static double Hours(string course) => double.Parse(Of(Db["courses"]![course], "CREDITHOURS"), CultureInfo.InvariantCulture);
    static string F(double v) => v.ToString("0.00", CultureInfo.InvariantCulture);
    static JsonObject NoRows(string msg) => new() { ["MSG"] = msg };

    static (double hours, double points, double earned) Record(JsonObject student)
    {
        var grades = Own(student, "grades");
        return (grades.Sum(g => Hours(Of(g, "COURSE"))), grades.Sum(g => Hours(Of(g, "COURSE")) * Points(Of(g, "GRDE_CODE"))),
            grades.Where(g => Of(g, "GRDE_CODE") != "F").Sum(g => Hours(Of(g, "COURSE"))));
    }

    static JsonObject InfoRow(string id)
    {
        var u = U(id);
        if (u == null || Of(u, "type") != "3") return null;
        var row = u["info"]!.DeepClone().AsObject();
        var (hours, points, earned) = Record(u);
        row["STUDENT_ID"] = id;
        row["STUDENT_NAME"] = Of(u, "name");
        row["GPA"] = F(hours == 0 ? 0 : points / hours);
        row["ATTEMPTED_HOURS"] = hours.ToString(CultureInfo.InvariantCulture);
        row["EARNED_HOURS"] = earned.ToString(CultureInfo.InvariantCulture);
        return row;
    }

    static string StudentInfo(Req r) => S(Table(InfoRow(r.Id("StdID")) is { } row ? [row] : []));

    static JsonObject ScheduleRow(JsonObject sec)
    {
        var c = Course(sec);
        var doctor = Of(sec, "doctor");
        var o = new JsonObject
        {
            ["MSG"] = null, ["TERM"] = Of(sec, "TERM"), ["TERM_CODE"] = Of(sec, "TERM"), ["CRN"] = Of(sec, "CRN"), ["COURSE"] = Of(sec, "COURSE"),
            ["SECTION"] = Of(sec, "SECTION"), ["TITLE"] = Of(c, "TITLE"), ["CREDITHOURS"] = Of(c, "CREDITHOURS")
        };
        foreach (var d in Days) o[d] = sec["days"]!.AsArray().Any(x => x.ToString() == d) ? d[..1] : " ";
        foreach (var k in new[] { "STARTTIME", "ENDTIME", "BUILDINGCODE", "ROOMCODE", "BUILDING_LOCATION", "SCHEDULETYPE" }) o[k] = Of(sec, k);
        o["DOCTOR_NAME"] = Of(U(doctor), "name");
        o["DOCTOR_ID"] = doctor;
        return o;
    }

    static JsonArray ScheduleRows(IEnumerable<JsonObject> secs)
    {
        var rows = secs.OrderBy(s => Of(s, "STARTTIME")).Select(s => (JsonNode)ScheduleRow(s)).ToArray();
        return rows.Length > 0 ? new JsonArray(rows) : new JsonArray(NoRows(Of(Db["texts"], "noSchedule")));
    }

    static string StudentSchedule(Req r)
    {
        var id = r.Id("StdID");
        return S(new JsonObject { ["StudentSchedule"] = ScheduleRows(StudentSections(id)), ["StudentInfo"] = Arr(InfoRow(id) is { } i ? [i] : []) });
    }

    static string DoctorSchedule(Req r)
    {
        var id = r.Id("DocID");
        return S(new JsonObject
        {
            ["DoctorSchedule"] = ScheduleRows(DoctorSections(id)),
            ["DoctorInfo"] = new JsonArray(new JsonObject { ["DOCTOR_ID"] = id, ["DOCTOR_NAME"] = Of(U(id), "name"), ["TERM_TEXT"] = TermText(CurrentTerm) })
        });
    }

    static string SectionStudents(Req r)
    {
        var sec = Section(r["Crn"], r["TermCode"]);
        if (sec == null) return S(new JsonObject { ["SectionInfo"] = new JsonArray(), ["SectionStudents"] = new JsonArray(NoRows(Of(Db["texts"], "noStudents"))) });
        var students = sec["students"]!.AsArray().Select(x => (JsonNode)new JsonObject { ["STUDENT_ID"] = x.ToString(), ["STUDENT_NAME"] = Of(U(x.ToString()), "name"), ["MSG"] = null }).ToArray();
        return S(new JsonObject
        {
            ["SectionInfo"] = new JsonArray(new JsonObject { ["COURSE"] = Of(sec, "COURSE"), ["SECTION"] = Of(sec, "SECTION"), ["TERM_TEXT"] = TermText(Of(sec, "TERM")), ["CRN"] = Of(sec, "CRN") }),
            ["SectionStudents"] = students.Length > 0 ? new JsonArray(students) : new JsonArray(NoRows(Of(Db["texts"], "noStudents")))
        });
    }

    static IEnumerable<JsonObject> TranscriptRows(JsonObject u, string term) => Own(u, "grades").Where(g => Of(g, "TERM_CODE") == term).Select(g => new JsonObject
    {
        ["COURSE"] = Of(g, "COURSE"), ["GRDE_CODE"] = Of(g, "GRDE_CODE"), ["TOTAL_CREDIT_HOURS"] = Of(Db["courses"]![Of(g, "COURSE")], "CREDITHOURS"),
        ["COURSE_TITLE"] = Of(Db["courses"]![Of(g, "COURSE")], "TITLE")
    });

    static IEnumerable<JsonObject> TranscriptTerms(JsonObject u) => Own(u, "grades").Select(g => Of(g, "TERM_CODE")).Distinct().OrderByDescending(t => t)
        .Select(t => new JsonObject { ["TERM_CODE"] = t, ["TERM_TEXT"] = TermText(t) });

    static string TranscriptTermList(Req r) => U(r.Id("StdID")) is { } u
        ? S(new JsonObject { ["StudentTransTerms"] = Arr(TranscriptTerms(u).Select(t => { t["MSG"] = null; return t; })) })
        : S(new JsonObject { ["StudentTransTerms"] = new JsonArray() });

    static string Transcript(Req r)
    {
        var rows = U(r.Id("StdID")) is { } u ? TranscriptRows(u, r["Term"]).ToArray() : [];
        return S(new JsonObject { ["StudentTranscript"] = rows.Length > 0 ? Arr(rows) : new JsonArray(NoRows(Of(Db["texts"], "noGrades"))) });
    }

    static string FullTranscript(Req r)
    {
        var u = U(r.Id("StdID"));
        var o = new JsonObject { ["StudentTransTerms"] = Arr(u == null ? [] : TranscriptTerms(u)) };
        if (u != null)
            foreach (var t in TranscriptTerms(u)) o["TermTrans_" + Of(t, "TERM_CODE")] = Arr(TranscriptRows(u, Of(t, "TERM_CODE")));
        return S(o);
    }

    static string GpaCalculator(Req r)
    {
        var u = U(r.User);
        var input = JsonNode.Parse(r["Grades"] is { Length: > 0 } g ? g : "[]")!.AsArray();
        double hours = 0, points = 0;
        foreach (var c in input)
        {
            var sec = Section(Of(c, "CourseCRN"), Of(c, "TermCode"));
            if (sec == null || !double.TryParse(Of(c, "CourseGrade"), NumberStyles.Float, CultureInfo.InvariantCulture, out var mark)) continue;
            var grade = Db["markGrades"]!.AsArray().First(x => mark >= (double)x!["from"]!);
            hours += Hours(Of(sec, "COURSE"));
            points += Hours(Of(sec, "COURSE")) * Points(Of(grade, "grade"));
        }
        var (th, tp, _) = u == null ? (0, 0, 0) : Record(u);
        return S(new JsonObject
        {
            ["CurrentGPA"] = F(hours == 0 ? 0 : points / hours), ["CurrentHours"] = F(hours), ["CurrentPoints"] = F(points),
            ["TotalGPA"] = F(th + hours == 0 ? 0 : (tp + points) / (th + hours)), ["TotalHours"] = F(th + hours), ["TotalPoints"] = F(tp + points)
        });
    }

    static JsonObject AttendRecord(JsonObject sec, int seq, string student) => Rows("attendance").FirstOrDefault(a =>
        Of(a, "CRN") == Of(sec, "CRN") && (int)a["SEQ"]! == seq && Is(Of(a, "STUDENT_ID"), student));

    static string StatusName(string code) => Of(Rows("attendStatuses").FirstOrDefault(s => Of(s, "STATUS_CODE") == code), "STATUS_NAME");

    static string StudentAttendSchedule(Req r) => S(Arr(StudentSections(r.User).Where(s => s["ITEM_CODE"] != null).Select(s => new JsonObject
    {
        ["TERM_CODE"] = Of(s, "TERM"), ["ITEM_CODE"] = Of(s, "ITEM_CODE"), ["COURSE"] = Of(s, "COURSE"), ["SECTION"] = Of(s, "SECTION"), ["TITLE"] = Of(Course(s), "TITLE")
    })));

    static string StudentCourseAttend(Req r)
    {
        var sec = SectionByItem(r["TermCode"], r["ItemCode"]);
        if (sec == null) return S(new JsonArray());
        return S(Arr(SessionDates(sec).Select(d =>
        {
            var a = AttendRecord(sec, (d - Epoch).Days, r.User);
            return new JsonObject
            {
                ["SESSION_DATE"] = d.ToString("yyyy-MM-ddT00:00:00"), ["SESSION_START_TIME"] = Of(sec, "STARTTIME"), ["SESSION_END_TIME"] = Of(sec, "ENDTIME"),
                ["COURSE"] = Of(sec, "COURSE"), ["SECTION"] = Of(sec, "SECTION"), ["TITLE"] = Of(Course(sec), "TITLE"),
                ["ATTEND_STATUS_CODE"] = a == null ? null : Of(a, "code"), ["ATTEND_STATUS_NAME"] = a == null ? " " : StatusName(Of(a, "code"))
            };
        })));
    }

    static string DoctorAttendSchedule(Req r) => S(Arr(DoctorSections(r.User).Where(s => s["ITEM_CODE"] != null)
        .SelectMany(s => SessionDates(s).Select(d => (s, d))).OrderByDescending(x => x.d).Select(x => new JsonObject
        {
            ["TERM_CODE"] = Of(x.s, "TERM"), ["ITEM_CODE"] = Of(x.s, "ITEM_CODE"), ["COURSE"] = Of(x.s, "COURSE"), ["SECTION"] = Of(x.s, "SECTION"),
            ["TITLE"] = Of(Course(x.s), "TITLE"), ["SESSION_DATE"] = x.d.ToString("yyyy-MM-ddT00:00:00"), ["SESSION_SEQUENCE"] = (x.d - Epoch).Days,
            ["SESSION_START_TIME"] = Of(x.s, "STARTTIME").Replace(":", ""), ["SESSION_END_TIME"] = Of(x.s, "ENDTIME").Replace(":", "")
        })));

    static int Seq(Req r) => (int)double.Parse(r["SessionSequence"].Replace(',', '.'), CultureInfo.InvariantCulture);

    static string AttendStudents(Req r)
    {
        var sec = SectionByItem(r["TermCode"], r["ItemCode"]);
        if (sec == null) return S(new JsonArray());
        var seq = Seq(r);
        return S(Arr(sec["students"]!.AsArray().Select(x =>
        {
            var id = x.ToString();
            var a = AttendRecord(sec, seq, id);
            return new JsonObject
            {
                ["STUDENT_ID"] = id, ["STUDENT_PIDM"] = (int)U(id)!["pidm"]!, ["STUDENT_NAME"] = Of(U(id), "name"),
                ["ATTEND_STATUS_CODE"] = a == null ? null : Of(a, "code"), ["ATTEND_STATUS_NAME"] = a == null ? null : StatusName(Of(a, "code")),
                ["ACTUAL_ATTEND_TIME"] = Of(a, "time"), ["ATTEND_NOTE"] = Of(a, "note"), ["ATTEND_STATUS"] = Arr(Rows("attendStatuses"))
            };
        })));
    }

    static string DefaultAttendStatus(Req r) => S(new JsonArray(new JsonObject { ["SYBATRL_TRCKNG_ATST_CODE"] = Of(List("attendStatuses")[0], "STATUS_CODE") }));
    static string AttendStatuses(Req r) => S(Arr(Rows("attendStatuses")));

    static bool Mark(JsonObject sec, int seq, string pidm, string code, string time, string note)
    {
        var id = Users.FirstOrDefault(p => Of(p.Value, "pidm") == pidm).Key;
        if (id == null || !sec["students"]!.AsArray().Any(x => Is(x.ToString(), id)) || !Rows("attendStatuses").Any(s => Of(s, "STATUS_CODE") == code)) return false;
        if (AttendRecord(sec, seq, id) is { } old) List("attendance").Remove(old);
        List("attendance").Add(new JsonObject { ["CRN"] = Of(sec, "CRN"), ["SEQ"] = seq, ["STUDENT_ID"] = id, ["code"] = code, ["time"] = time, ["note"] = note });
        return true;
    }

    static string BulkAttend(Req r)
    {
        var sec = SectionByItem(r["TermCode"], r["ItemCode"]);
        var ok = sec != null;
        foreach (var a in JsonNode.Parse(r["BulkData"] is { Length: > 0 } b ? b : "[]")!.AsArray())
            ok &= sec != null && Mark(sec, Seq(r), Of(a, "STUDENT_PIDM"), Of(a, "ATTEND_STATUS_CODE"), Of(a, "ACTUAL_ATTEND_TIME"), Of(a, "ATTEND_NOTE"));
        return Str(ok ? "true" : "false");
    }

    static string DoAttend(Req r)
    {
        var sec = SectionByItem(r["TermCode"], r["ItemCode"]);
        var ok = sec != null && Mark(sec, Seq(r), r["StudentPIDM"], r["StatusCode"], r["ActualTime"], r["Notes"]);
        return S(new JsonArray(ok ? "1" : "0", Of(Db["texts"], ok ? "saved" : "notSaved")));
    }

    static string Finance(Req r)
    {
        var u = U(r.User);
        var rows = (u == null ? [] : Own(u, "finance").ToArray()).Select((f, i) =>
            $"<Table diffgr:id=\"Table{i + 1}\" msdata:rowOrder=\"{i}\"><diffgr:TBRACCD_PIDM>{Of(u, "pidm")}</diffgr:TBRACCD_PIDM>" +
            string.Concat(new[] { "TBRACCD_DETAIL_CODE", "TBRACCD_DESC", "TBRACCD_TERM_CODE", "TBRACCD_AMOUNT", "TBRACCD_BALANCE", "TBRACCD_ENTRY_DATE" }
                .Select(k => $"<diffgr:{k}>{System.Security.SecurityElement.Escape(Of(f, k))}</diffgr:{k}>")) + "</Table>");
        return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<DataSet xmlns=\"http://tempuri.org/\"><diffgr:diffgram xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\" " +
               "xmlns:diffgr=\"urn:schemas-microsoft-com:xml-diffgram-v1\"><NewDataSet xmlns=\"\">" + string.Concat(rows) + "</NewDataSet></diffgr:diffgram></DataSet>";
    }

    static string Offers(Req r) => S(Arr(Rows("offers")));

    static JsonObject ExamRow(JsonObject sec)
    {
        var e = sec["exam"]!;
        var date = DateTime.Today.AddDays((int)e["inDays"]!);
        return new JsonObject
        {
            ["TERM"] = Of(sec, "TERM"), ["CRN"] = Of(sec, "CRN"), ["EXAM_CODE"] = Of(e, "EXAM_CODE"), ["COURSE"] = Of(sec, "COURSE"), ["SECTION"] = Of(sec, "SECTION"),
            ["TITLE"] = Of(Course(sec), "TITLE"), ["STARTTIME"] = Of(e, "STARTTIME"), ["ENDTIME"] = Of(e, "ENDTIME"), ["BUILDINGCODE"] = Of(e, "BUILDINGCODE"),
            ["ROOMCODE"] = Of(e, "ROOMCODE"), ["EXAM_DATE"] = date.ToString("yyyy-MM-dd"), ["EXAM_DAY"] = Of(Db["dayNames"], date.DayOfWeek.ToString()),
            ["BUILDING_LOCATION"] = Of(sec, "BUILDING_LOCATION"), ["MSG"] = null
        };
    }

    static string Exams(Req r)
    {
        var rows = StudentSections(r.Id("StdID")).Where(s => s["exam"] != null).Select(ExamRow).OrderBy(e => Of(e, "EXAM_DATE")).ToArray();
        return S(rows.Length > 0 ? Arr(rows) : new JsonArray(NoRows(Of(Db["texts"], "noExams"))));
    }

    static string ExamCard(Req r)
    {
        var id = r.Id("StdID");
        var sec = StudentSections(id).FirstOrDefault(s => Of(s, "CRN") == r["Crn"] && Of(s["exam"], "EXAM_CODE") == r["ExamCode"]);
        if (sec == null) return S(new JsonArray(NoRows(Of(Db["texts"], "noExams"))));
        var e = ExamRow(sec);
        var info = InfoRow(id)!;
        var card = Pick(info, "STUDENT_ID", "STUDENT_NAME", "COLLEGE_NAME", "CAMPUS_NAME", "MAJOR_NAME", "STUDY_TYPE");
        card["TERM_TEXT"] = TermText(Of(sec, "TERM"));
        card["NATIONAL_ID"] = Of(info, "STUDENT_IDENTITY");
        card["PROGRAM_NAME"] = Of(info, "MAJOR_NAME");
        foreach (var k in new[] { "COURSE", "TITLE", "STARTTIME", "ENDTIME", "EXAM_DATE", "EXAM_DAY" }) card[k] = Of(e, k);
        card["EXAM_PLACE"] = Of(e, "BUILDINGCODE") + "-" + Of(e, "ROOMCODE");
        card["QR_INFO"] = id + "|" + Of(sec, "CRN") + "|" + Of(e, "EXAM_CODE") + "|" + Of(e, "EXAM_DATE");
        card["MSG"] = null;
        return S(new JsonArray(card));
    }

    static string RequestTypes(Req r) => S(Arr(Rows("requestTypes").Select(t => Pick(t, "MRULES_ID", "MRULES_NAME"))));

    static string RequestSubTypes(Req r) => S(Arr(Rows("requestTypes").Where(t => Of(t, "MRULES_ID") == r["MainRuleID"])
        .SelectMany(t => t["subs"]!.AsArray()).Select(x => x!.DeepClone())));

    static string NewRequest(Req r)
    {
        var u = U(r.Id("StdID"));
        var type = Rows("requestTypes").FirstOrDefault(t => Of(t, "MRULES_ID") == r["MainRuleID"]);
        if (u == null || type == null || !type["subs"]!.AsArray().Any(x => Of(x, "SRULES_ID") == r["SubRuleID"]) || r["ReqText"] == "")
            return S(new JsonArray("0", Of(Db["texts"], "requestRefused")));
        var id = (Rows("studentRequests").Select(q => int.Parse(Of(q, "REQUEST_ID"))).DefaultIfEmpty(5000).Max() + 1).ToString();
        List("studentRequests").Add(new JsonObject
        {
            ["REQUEST_ID"] = id, ["STUDENT_ID"] = r.Id("StdID"), ["REQ_MESSAGE"] = r["ReqText"], ["MESSAGE_DATE"] = DateTime.Today.ToString("yyyy-MM-dd"),
            ["MESSAGE_TIME"] = DateTime.Now.ToString("HH:mm"), ["REPLY_DATE"] = "", ["REPLY_TIME"] = "", ["MESSAGE_STATUS"] = Of(Db["texts"], "requestNew")
        });
        return S(new JsonArray("1", id));
    }

    static string RequestInquiry(Req r)
    {
        var rows = Rows("studentRequests").Where(q => Of(q, "REQUEST_ID") == r["RequestID"] && Is(Of(q, "STUDENT_ID"), r.Id("StdID"))).ToArray();
        return rows.Length == 0 ? S(null) : S(Arr(rows.Select(q => { var o = q.DeepClone().AsObject(); o.Remove("STUDENT_ID"); return o; })));
    }

    static string Loan(Req r)
    {
        var u = U(r.Id("StdID"));
        var loans = u == null ? null : Own(u, "loans");
        if (loans == null || !int.TryParse(r["Amount"], out var amount) || amount <= 0 || amount > (int)Db["loanMax"]!)
            return S(new JsonArray("0", Of(Db["texts"], "loanAmount")));
        if (loans.Any(l => Of(l, "status") == "pending")) return S(new JsonArray("0", Of(Db["texts"], "loanPending")));
        loans.Add(new JsonObject { ["amount"] = amount, ["date"] = Now, ["status"] = "pending" });
        return S(new JsonArray("1", Of(Db["texts"], "submitted")));
    }

    static string Subsidy(Req r)
    {
        var u = U(r.Id("StdID"));
        var list = u == null ? null : Own(u, "subsidies");
        if (list == null || r["SubsidyType"] == "" || r["Reason"] == "") return S(new JsonArray("0", Of(Db["texts"], "subsidyRefused")));
        if (list.Any(l => Of(l, "type") == r["SubsidyType"] && Of(l, "status") == "pending")) return S(new JsonArray("0", Of(Db["texts"], "subsidyPending")));
        list.Add(new JsonObject { ["type"] = r["SubsidyType"], ["reason"] = r["Reason"], ["date"] = Now, ["status"] = "pending" });
        return S(new JsonArray("1", Of(Db["texts"], "submitted")));
    }
}
