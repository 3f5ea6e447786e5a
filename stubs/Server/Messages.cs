// Stand-in for the university's web services: messages and Marsad methods.
using System.Text.Json.Nodes;

namespace UniversityServices;

public static partial class Server
{
    static IEnumerable<JsonObject> Messages => Rows("messages");
    static bool Has(JsonNode m, string k, string id) => Own(m.AsObject(), k).Any(x => Is(x.ToString(), id));
    static bool Party(JsonObject m, string id) => Is(Of(m, "from"), id) || Has(m, "to", id);
    static string Role(string id) => Of(U(id), "type") switch { "3" => "student", "2" => "doctor", _ => "employee" };

    static IEnumerable<JsonObject> Box(string id, string box) => Messages.Where(m => box switch
    {
        "inbox" => !Has(m, "archivedBy", id) && (Has(m, "to", id) || Is(Of(m, "from"), id) && Own(m, "replies").Any(x => !Is(Of(x, "from"), id))),
        "sent" => !Has(m, "archivedBy", id) && Is(Of(m, "from"), id),
        _ => Has(m, "archivedBy", id) && Party(m, id)
    }).OrderByDescending(Latest);

    static string Latest(JsonObject m) => Own(m, "replies").Select(x => Of(x, "Sent_Date")).Append(Of(m, "Sent_Date")).Max();

    static JsonObject Sender(string id, JsonObject o)
    {
        var role = Db["roles"]![Role(id)]!;
        o["SENDER_NAME"] = Of(U(id), "name");
        o["SenderID"] = id;
        o["Sender_Type_Text"] = Of(role, "text");
        o["Sender_Color"] = Of(role, "color");
        return o;
    }

    static string Recipients(JsonObject m)
    {
        var sec = Section(Of(m, "CRN"), Of(m, "TERM"));
        return (bool)m["IsSectionMsg"]! && sec != null ? Of(sec, "COURSE") + " " + Of(sec, "SECTION") : string.Join(", ", Own(m, "to").Select(x => Of(U(x.ToString()), "name")));
    }

    static JsonObject MsgRow(JsonObject m, string viewer, int order)
    {
        var sec = Section(Of(m, "CRN"), Of(m, "TERM"));
        var o = Sender(Of(m, "from"), new JsonObject { ["Msg_ID"] = (int)m["Msg_ID"]!, ["Msg_Type"] = Of(m, "Msg_Type") });
        o["COURSE"] = Of(sec, "COURSE");
        o["SECTION"] = Of(sec, "SECTION");
        o["MSG"] = Of(m, "MSG");
        o["Status"] = Has(m, "readBy", viewer);
        o["Sent_Date"] = Latest(m);
        o["Text_Type"] = Of(Db["texts"], "textType");
        o["Msg_Order"] = order;
        o["Msg_Term"] = Of(m, "TERM");
        o["IsSectionMsg"] = (bool)m["IsSectionMsg"]!;
        o["Recipient_Name"] = Recipients(m);
        return o;
    }

    static Func<Req, string> Mailbox(string idKey, string box) => r =>
    {
        var id = r.Id(idKey);
        var list = Box(id, box).ToList();
        if (r["flag"] == "") return S(Table([new JsonObject { ["msgcount"] = list.Count(m => !Has(m, "readBy", id)).ToString() }]));
        return S(Table(list.Select((m, i) => MsgRow(m, id, i + 1))));
    };

    static JsonObject FindMsg(string id) => Messages.FirstOrDefault(m => Of(m, "Msg_ID") == id);

    static string MsgInfo(Req r)
    {
        var m = FindMsg(r["MsgID"]);
        var viewer = r.User;
        if (m == null || !Party(m, viewer)) return S(new JsonObject { ["Table"] = new JsonArray(), ["Replies"] = new JsonArray() });
        if (!Has(m, "readBy", viewer)) Own(m, "readBy").Add(viewer);
        var head = MsgRow(m, viewer, 1);
        head["Sent_Date"] = Of(m, "Sent_Date");
        return S(new JsonObject
        {
            ["Table"] = new JsonArray(head),
            ["Replies"] = Arr(Own(m, "replies").Select(x => Sender(Of(x, "from"), new JsonObject
            {
                ["Sent_Date"] = Of(x, "Sent_Date"), ["MSG"] = Of(x, "MSG"), ["Status"] = true,
                ["Recipient_Name"] = Is(Of(x, "from"), Of(m, "from")) ? Recipients(m) : Of(U(Of(m, "from")), "name")
            })))
        });
    }

    static string Post(string from, IEnumerable<string> to, JsonObject sec, string type, bool section, string text)
    {
        if (text == "" || sec == null) return Str("false");
        List("messages").Add(new JsonObject
        {
            ["Msg_ID"] = Next(List("messages"), "Msg_ID"), ["Msg_Type"] = type, ["from"] = from, ["to"] = new JsonArray(to.Select(x => (JsonNode)x).ToArray()),
            ["CRN"] = Of(sec, "CRN"), ["TERM"] = Of(sec, "TERM"), ["MSG"] = text, ["Sent_Date"] = Now, ["IsSectionMsg"] = section,
            ["readBy"] = new JsonArray(from), ["archivedBy"] = new JsonArray(), ["replies"] = new JsonArray()
        });
        return Str("true");
    }

    static bool Teaches(JsonObject sec, string doctor, string student = null) =>
        sec != null && Is(Of(sec, "doctor"), doctor) && (student == null || sec["students"]!.AsArray().Any(x => Is(x.ToString(), student)));

    static string StudentToDoctor(Req r)
    {
        var sec = Section(r["Crn"], r["TermCode"]);
        return Post(r.Id("StdID"), [r["DocID"]], Teaches(sec, r["DocID"], r.Id("StdID")) ? sec : null, "S", false, r["MsgText"]);
    }

    static string DoctorToSection(Req r)
    {
        var sec = Section(r["Crn"], r["TermCode"]);
        return Post(r.Id("DocID"), Teaches(sec, r.Id("DocID")) ? sec["students"]!.AsArray().Select(x => x.ToString()) : [], Teaches(sec, r.Id("DocID")) ? sec : null, "D", true, r["MsgText"]);
    }

    static string DoctorToStudent(Req r)
    {
        var sec = Section(r["Crn"], r["TermCode"]);
        return Post(r.Id("DocID"), [r["StdID"]], Teaches(sec, r.Id("DocID"), r["StdID"]) ? sec : null, "D", false, r["MsgText"]);
    }

    static string Reply(Req r)
    {
        var m = FindMsg(r["MainMsgID"]);
        var from = r.Id("SenderID");
        if (m == null || !Party(m, from) || r["ReplyText"] == "") return Str("false");
        Own(m, "replies").Add(new JsonObject { ["from"] = from, ["MSG"] = r["ReplyText"], ["Sent_Date"] = Now });
        m["readBy"] = new JsonArray(from);
        m["archivedBy"] = new JsonArray();
        return Str("true");
    }

    static string Archive(Req r)
    {
        var ok = false;
        foreach (var m in r["Msgs"].Split(',').Select(x => FindMsg(x.Split('-')[0].Trim())).Where(m => m != null && Party(m, r.User)))
        {
            if (!Has(m, "archivedBy", r.User)) Own(m, "archivedBy").Add(r.User);
            ok = true;
        }
        return Str(ok ? "true" : "false");
    }

    static string MarsadList(string list, string name) => S(Arr(Rows(list).Select(x => Pick(x, "ID", name, "IMG_NAME"))));

    static string MarsadSave(Req r)
    {
        var branch = Rows("marsadBranches").FirstOrDefault(b => Of(b, "ID") == r["AimBranch"]);
        var main = Rows("marsadMainKPI").FirstOrDefault(b => Of(b, "ID") == r["MainCriterion"]);
        var sub = Rows("marsadSubKPI").FirstOrDefault(b => Of(b, "ID") == r["SubCriterion"] && Of(b, "MainKpi") == r["MainCriterion"]);
        if (branch == null || main == null || sub == null || r["Title"] == "" || U(r["AddedBy"]) == null) return Json(new JsonObject { ["d"] = "Error" });
        List("marsad").Add(new JsonObject
        {
            ["ID"] = Next(List("marsad"), "ID"), ["Title"] = r["Title"], ["SendDate"] = Now, ["BrancheNameAr"] = Of(branch, "BrancheNameAr"),
            ["MainCriterion_NAmeAR"] = Of(main, "MainKpiName"), ["SubCriterion_NAmeAR"] = Of(sub, "SubKpiName"), ["Description"] = r["Description"],
            ["Status_StatusName_AR"] = Of(Db["texts"], "marsadNew"), ["ToSiteID_SIteName_AR"] = Of(Db["texts"], "marsadSite"), ["AddedBy"] = r["AddedBy"],
            ["FileTitle"] = r["FileTitle"], ["Location"] = r["Location"], ["UserRank"] = r["UserRank"]
        });
        return Json(new JsonObject { ["d"] = "Added" });
    }

    static string MarsadHistory(Req r) => S(Arr(Rows("marsad").Where(x => Is(Of(x, "AddedBy"), r.Id("Uid")))));
}
