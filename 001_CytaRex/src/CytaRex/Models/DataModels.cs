/*
 * Plain data classes, grouped by region, for visits, queues, patients, messages, login,
 * notifications, departments, doctors, reservations and offers. VisitsData derives from the
 * Xamarin.Forms ContentPage, and DoctorSchedule only inherits from its base. Every other class
 * declares auto-properties or public fields and has no logic. Several classes mirror one another
 * with small differences, so a change to one shape may need a matching edit in its twin.
 * CDepartment is the only class here that remaps JSON names with attributes; every other member
 * goes by its own spelling. No member is computed from another, so values such as DateRange hold
 * only what callers store.
 */
using HtmlAgilityPack;
using CytaRex.Localization;
using CytaRex.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace CytaRex.Models
{
    #region Visits
    /// <summary>
    /// Derives from the Xamarin.Forms ContentPage, so an instance is a page object that also
    /// carries every page member; SubVisits holds the same visit fields without that base.
    /// </summary>
    public class VisitsData : ContentPage
    {
        public int VisiteID { get; set; }
        /// <summary>
        /// Complaints is typed object in both visit classes, so callers must check its runtime type
        /// before using it.
        /// </summary>
        public object Complaints { get; set; }
        public string VisiteDate { get; set; }
        public string Digonosis { get; set; }
        public string Notes { get; set; }
        public int UserID { get; set; }
        public string UserNameAr { get; set; }
        public string UserNameEn { get; set; }
        public string FKVisitStatus { get; set; }
        public int PatientID { get; set; }
        public int FKPatient { get; set; }
        public string FullName { get; set; }
        public string ServiceNameAr { get; set; }
    }

    /// <summary>
    /// Same visit fields as VisitsData plus ServiceNameEn, as a plain class with no base type.
    /// </summary>
    public class SubVisits
    {
        public int VisiteID { get; set; }
        public object Complaints { get; set; }
        public string VisiteDate { get; set; }
        public string Digonosis { get; set; }
        public string Notes { get; set; }
        public int UserID { get; set; }
        public string UserNameAr { get; set; }
        public string UserNameEn { get; set; }
        public string FKVisitStatus { get; set; }
        public int PatientID { get; set; }
        public int FKPatient { get; set; }
        public string FullName { get; set; }
        public string ServiceNameAr { get; set; }
        public string ServiceNameEn { get; set; }
    }

    #endregion Visits

    #region Queue
    /// <summary>
    /// Flat record of one queue entry, combining reservation, slot, shift, service and status
    /// fields; most labels come as an ...Ar and ...En pair that are stored separately.
    /// </summary>
    public class Queue
    {
        public int ReservationCode { get; set; }
        public int WorkingHourPolicyID { get; set; }
        public int ShiftID { get; set; }
        public string Title { get; set; }
        public string WorkingHourPolicyNameAr { get; set; }
        public string WorkingHourPolicyNameEn { get; set; }
        /// <summary>
        /// Qwait and WaitNo are separate ints that nothing here keeps in step, and Qwaiting holds a
        /// WaitingNo of its own.
        /// </summary>
        public int Qwait { get; set; }
        public int FKService { get; set; }
        public string DrNameAr { get; set; }
        public string DrNameEn { get; set; }
        public string ServiceNameAr { get; set; }
        public string ServiceNameEn { get; set; }
        public int SlotID { get; set; }
        public int FKReservationStatus { get; set; }
        public int PationtID { get; set; }
        public string QueuDate { get; set; }
        public string ReservationStartTime { get; set; }
        public string ReservationEndTime { get; set; }
        public int SlotNo { get; set; }
        public int ReservationID { get; set; }
        public string ReservationStatusNameAr { get; set; }
        public string ReservationStatusNameEn { get; set; }
        public int RType { get; set; }
        public int QueuID { get; set; }
        /// <summary>
        /// CaseColor is a string, so any conversion to a colour happens outside this class.
        /// </summary>
        public string CaseColor { get; set; }
        public int WaitNo { get; set; }
    }

    public class Qwaiting
    {
        public int WaitingNo { get; set; }
    }
    #endregion Queue

    #region MyPatients

    /// <summary>
    /// Flat patient record in which FK-prefixed fields sit beside plain text fields such as sex,
    /// blood and job; nothing here ties one to the other.
    /// </summary>
    public class PSub
    {
        public int PatientID { get; set; }
        public int IsMain { get; set; }
        public string NumberID { get; set; }
        public string FamilyID { get; set; }
        public string CardID { get; set; }
        public int FKPatientID { get; set; }
        public int Age { get; set; }
        public string OverrideAge { get; set; }
        /// <summary>
        /// OverrideAge_Bool and EndIdentty_Bool are strings despite their suffix, so they hold text
        /// rather than bool values.
        /// </summary>
        public string OverrideAge_Bool { get; set; }
        public string EndIdentty { get; set; }
        public string EndIdentty_Bool { get; set; }
        public string FirstName { get; set; }
        public string FatherName { get; set; }
        public string GrandfatherName { get; set; }
        public string FamilyName { get; set; }
        public string FullName { get; set; }
        public string Mobile { get; set; }
        /// <summary>
        /// phone, ExpirationDate, Notes and UpdateBy are typed object, so their runtime type
        /// depends on whatever fills them.
        /// </summary>
        public object phone { get; set; }
        public string HomeAddress { get; set; }
        public string FKGender { get; set; }
        public string FKSocialStatus { get; set; }
        public string FKBloodType { get; set; }
        public int FKNationality { get; set; }
        public string BirthDate { get; set; }
        public string BirthPlace { get; set; }
        public int FKSector { get; set; }
        public string FKJob { get; set; }
        public object ExpirationDate { get; set; }
        public object Notes { get; set; }
        public string FKPatientType { get; set; }
        public string FKStatus { get; set; }
        public string FKRelation { get; set; }
        public string FKBranches { get; set; }
        /// <summary>
        /// ISDeleted is a plain bool; a PSub with it set is still an ordinary instance, and nothing
        /// here filters it out.
        /// </summary>
        public bool ISDeleted { get; set; }
        public string Created { get; set; }
        public string CreatedBy { get; set; }
        public object UpdateBy { get; set; }
        public string sex { get; set; }
        public string SocialStat { get; set; }
        public string blood { get; set; }
        public string Nationali { get; set; }
        public string Sector { get; set; }
        public string job { get; set; }
        public string pattyp { get; set; }
        public string Stats { get; set; }
        public string Relation { get; set; }
        public string Branche { get; set; }
        public string follow { get; set; }
    }

	/// <summary>
	/// Short patient record with an int Code; Password is typed object, not string.
	/// </summary>
	public class UserFile
    {
        public int PatientID { get; set; }
        public string NumberID { get; set; }
        public int Code { get; set; }
        public string FKGender { get; set; }
        public string CardID { get; set; }
        public string FullName { get; set; }
        public string Mobile { get; set; }
        public object Password { get; set; }
    }

    /// <summary>
    /// Adds nothing; inherits every member from PELDADOR.Models.Schedule.
    /// </summary>
    public class DoctorSchedule : PELDADOR.Models.Schedule
    {
    }
    #endregion MyPatients

    #region MsgInbox
    /// <summary>
    /// Table and Replies are public fields rather than properties; Json.NET, which this file
    /// imports, binds public fields by default, so both fill from keys of those names.
    /// </summary>
    public class InboxMsgsModel
    {
        public List<MsgInfo> Table;
        public List<MsgReplies> Replies;
    }

    /// <summary>
    /// Unlike MsgReplies, this shape carries COURSE, SECTION and IsSectionMsg but no SenderID.
    /// </summary>
    public class MsgInfo
    {
        public string COURSE { get; set; }
        public string SECTION { get; set; }
        public string MSG { get; set; }
        public bool Status { get; set; }
        /// <summary>
        /// Sent_Date is a DateTime, so incoming text must parse as a date when the object is
        /// deserialized.
        /// </summary>
        public DateTime Sent_Date { get; set; }
        public string SENDER_NAME { get; set; }
        public string Sender_Type_Text { get; set; }
        public string Sender_Color { get; set; }
        public bool IsSectionMsg { get; set; }
        public string Recipient_Name { get; set; }
    }

    /// <summary>
    /// Shares the sender, date, text, status and recipient fields with MsgInfo and adds SenderID.
    /// </summary>
    public class MsgReplies
    {
        public string SENDER_NAME { get; set; }
        public string SenderID { get; set; }
        public string Sender_Type_Text { get; set; }
        public string Sender_Color { get; set; }
        public DateTime Sent_Date { get; set; }
        public string MSG { get; set; }
        public bool Status { get; set; }
        public string Recipient_Name { get; set; }
    }
    #endregion MsgInbox


    #region Login
    /// <summary>
    /// Credential fields plus device fields; user, userpass, userlogin and pass keep lower-case
    /// names, which default serialization writes exactly as spelled.
    /// </summary>
    public class LoginModel
    {
        public string user { get; set; }
        public string userpass { get; set; }
        public string userlogin { get; set; }
        public string DeviceID { get; set; }
        public string DeviceName { get; set; }
        public string DeviceLocation { get; set; }
        public string pass { get; set; }

    }

    /// <summary>
    /// Same four credential values as LoginModel, without the device fields and under Pascal-case
    /// names, so the two classes serialize to differently cased keys.
    /// </summary>
    public class CLoginModel
    {
        public string UserID { get; set; }
        public string UserPass { get; set; }
        public string UserLogin { get; set; }
        public string Pass { get; set; }
    }
    #endregion Login

    #region Notifications

    /// <summary>
    /// All fourteen members are strings, including Status, UserRank and ToSiteID, so no type check
    /// happens when they are assigned.
    /// </summary>
    public class MarsadSaveDataModel
    {
        public string pass { get; set; }
        public string AimBranch { get; set; }
        public string MainCriterion { get; set; }
        public string SubCriterion { get; set; }
        public string Practice { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ToSiteID { get; set; }
        public string Status { get; set; }
        public string AddedBy { get; set; }
        public string DeviceID { get; set; }
        public string FileTitle { get; set; }
        public string Location { get; set; }
        public string UserRank { get; set; }
    }

    /// <summary>
    /// BackgroundUnRead is a string stored beside the bool Status; nothing here derives one from
    /// the other.
    /// </summary>
    public class Notifications
    {
        public int NotificationID { get; set; }
        public string NotificationText { get; set; }
        public bool Status { get; set; }
        public DateTime SentDate { get; set; }
        public string BackgroundUnRead { get; set; }
    }

    /// <summary>
    /// UnReadCount is an int paired with an image string; neither is computed here.
    /// </summary>
    public class UnReadcount
    {
        public int UnReadCount { get; set; }
        public string NotificationImag { get; set; }
    }
    #endregion Notifications

    #region New Notice
    /// <summary>
    /// UserBlockStatus and IsToggledUserBlockStatus are independent bools; nothing here keeps them
    /// equal.
    /// </summary>
    public class TypeofNoC
    {
        public int TemplateID { get; set; }
        public string TemplateTitle { get; set; }
        public bool UserBlockStatus { get; set; }
        public bool IsToggledUserBlockStatus { get; set; }
    }

    #endregion New Notice

    #region Department and Doctors
    /// <summary>
    /// Key/Value pair mapped by JsonProperty: JSON with OrganizationID 5 and OrganizationName "A"
    /// fills Key = 5 and Value = "A", and serializing writes those JSON names back, not Key and
    /// Value.
    /// </summary>
    public class CDepartment
    {
        [JsonProperty(PropertyName = "OrganizationID")]
        public int Key { get; set; }

        [JsonProperty(PropertyName = "OrganizationName")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Ties a service provider and a service to the int FKOrganization; every ID here is an int and
    /// every name a string.
    /// </summary>
    public class CDoctors
    {
        public int FKOrganization { get; set; }
        public int ServiceProviderID { get; set; }
        public string ServiceProviderName { get; set; }
        public string ServiceName { get; set; }
        public int ServiceID { get; set; }
    }

    /// <summary>
    /// theDay is text rather than DateTime, so any date parsing happens outside this class; Status
    /// is a plain bool beside it.
    /// </summary>
    public class CAvailableDates
    {
        public string theDay { get; set; }
        public bool Status { get; set; }
    }
    #endregion Department and Doctors

    #region Reservation
    public class AllowedPatient
    {
        public int PatientID { get; set; }
        public string FullName { get; set; }
        public string Relation { get; set; }
    }

    /// <summary>
    /// No is an int, while FromTO and ReservationKey are free text; no time range is parsed here.
    /// </summary>
    public class Walkin
    {
        public int No { get; set; }
        public string ShiftName { get; set; }
        public int QueuID { get; set; }
        public string FromTO { get; set; }
        public string ReservationKey { get; set; }
    }

    /// <summary>
    /// Same members as SlotReservation, except that m_PName, m_Prelation, m_ShName, m_DrName and
    /// m_DepName are typed object here and string there.
    /// </summary>
    public class WalkinReservation
    {
        public int m_QueuID { get; set; }
        public int m_SlotNo { get; set; }
        public int m_PationtID { get; set; }
        public DateTime m_inDate { get; set; }
        public string m_timeFrom { get; set; }
        public string m_timeTo { get; set; }
        public int m_ResID { get; set; }
        public int Result { get; set; }
        public object m_PName { get; set; }
        public object m_Prelation { get; set; }
        public object m_ShName { get; set; }
        public object m_DrName { get; set; }
        public object m_DepName { get; set; }
    }

    /// <summary>
    /// String-typed twin of WalkinReservation; a change to either shape should be checked against
    /// the other.
    /// </summary>
    public class SlotReservation
    {
        public int m_QueuID { get; set; }
        public int m_SlotNo { get; set; }
        public int m_PationtID { get; set; }
        public DateTime m_inDate { get; set; }
        public string m_timeFrom { get; set; }
        public string m_timeTo { get; set; }
        public int m_ResID { get; set; }
        public int Result { get; set; }
        public string m_PName { get; set; }
        public string m_Prelation { get; set; }
        public string m_ShName { get; set; }
        public string m_DrName { get; set; }
        public string m_DepName { get; set; }
    }
	#endregion Reservation

    /// <summary>
    /// Offer record whose members are stored independently: DateRange is not computed from
    /// StartDate and EndDate, and priceAfterDiscount is not computed from OrigenalPrice, Discount
    /// and DiscountType.
    /// </summary>
    public class AluminOffer
    {
        public int TargetCustomersID { get; set; }
        public string CompanyName { get; set; }
        public string productName { get; set; }
        public string CategoryName { get; set; }
        public string StatusName { get; set; }
        public string ProductImg { get; set; }
        /// <summary>
        /// ProductImgfile is a Xamarin.Forms ImageSource held beside the string ProductImg; nothing
        /// here fills one from the other.
        /// </summary>
        public ImageSource ProductImgfile { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string DateRange { get; set; }
        public int DiscountType { get; set; }
        public string Discount { get; set; }
        public double OrigenalPrice { get; set; }
        /// <summary>
        /// priceAfterDiscount holds whole numbers only, whereas OrigenalPrice is a double.
        /// </summary>
        public int priceAfterDiscount { get; set; }
    }
}
