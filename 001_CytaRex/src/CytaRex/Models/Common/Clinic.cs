/*
 * Plain data classes for the clinic screens: visits, queue rows, patient records, departments,
 * doctors, available dates and walk-in or slot reservations. None of them holds logic, and every
 * member declared here is an auto-property with a public get and set, so values come only from
 * whoever assigns them. Several types repeat the same fields in pairs, such as VisitsData and
 * SubVisits or WalkinReservation and SlotReservation, and differ only by one extra field or by
 * field types. Only CDepartment carries Newtonsoft.Json attributes; every other type is known by
 * its own member names.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace CytaRex.Models.Common
{
    class ClinicModel
    {

    }

    /// <summary>
    /// Carries one visit's fields and derives from Xamarin.Forms ContentPage; its members match
    /// SubVisits except that it has no ServiceNameEn.
    /// </summary>
    public class VisitsData : ContentPage
    {
        public int VisiteID { get; set; }
        /// <summary>
        /// Complaints is typed object, so it takes any assigned value, null included, and readers
        /// must cast or format it themselves.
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
    /// Same visit fields as VisitsData plus ServiceNameEn, as a plain class with no page base type.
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

    /// <summary>
    /// One queue row that mixes integer IDs with Ar and En text pairs; QueuDate,
    /// ReservationStartTime and ReservationEndTime are strings, so any parsing or ordering by time
    /// falls to the reader.
    /// </summary>
    public class Queue
    {
        public int ReservationCode { get; set; }
        public int WorkingHourPolicyID { get; set; }
        public int ShiftID { get; set; }
        public string Title { get; set; }
        public string WorkingHourPolicyNameAr { get; set; }
        public string WorkingHourPolicyNameEn { get; set; }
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
        public string CaseColor { get; set; }
        public int WaitNo { get; set; }
    }

    /// <summary>
    /// Wraps a single WaitingNo integer, which stays 0 when never assigned.
    /// </summary>
    public class Qwaiting
    {
        public int WaitingNo { get; set; }
    }

    /// <summary>
    /// Patient record holding FK-prefixed fields beside separate text fields such as sex, blood and
    /// Relation; nothing here links the two, so each must be assigned on its own.
    /// </summary>
    public class PSub
    {
        public int PatientID { get; set; }
        public int IsMain { get; set; }
        public string NumberID { get; set; }
        public string FamilyID { get; set; }
        public string CardID { get; set; }
        public int FKPatientID { get; set; }
        /// <summary>
        /// Age is an int, while OverrideAge, EndIdentty and their _Bool companions are strings, so
        /// none of them is checked or converted here.
        /// </summary>
        public int Age { get; set; }
        public string OverrideAge { get; set; }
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
        /// phone, ExpirationDate, Notes and UpdateBy are typed object, unlike their neighbours, and
        /// accept any value including null.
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
        /// ISDeleted is the only bool in PSub and is false unless set.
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
    /// Summary of a user's file; Password is typed object, so its value is not forced to be a
    /// string.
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



    class ClinicReservation
    {

    }

    /// <summary>
    /// Key/Value shape for a department that Newtonsoft.Json reads and writes under other names.
    /// </summary>
    public class CDepartment
    {
        /// <summary>
        /// Read and written under the JSON name OrganizationID, so a JSON member named Key does not
        /// fill it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "OrganizationID")]
        public int Key { get; set; }
        /// <summary>
        /// Read and written under the JSON name OrganizationName; renaming the property leaves the
        /// JSON name unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "OrganizationName")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Links a service provider to an organization and a service by integer IDs, with their names
    /// as text.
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
    /// A day held as a string with a bool Status that is false unless set.
    /// </summary>
    public class CAvailableDates
    {
        public string theDay { get; set; }
        public bool Status { get; set; }
    }
    /// <summary>
    /// A patient ID with a full name and a Relation string.
    /// </summary>
    public class AllowedPatient
    {
        public int PatientID { get; set; }
        public string FullName { get; set; }
        public string Relation { get; set; }
    }

    /// <summary>
    /// Walk-in option with one FromTO text; SlotTime carries the same QueuID and ReservationKey but
    /// splits the time into From and To and adds Status.
    /// </summary>
    public class Walkin
    {
        public int No { get; set; }
        public string ShiftName { get; set; }
        public int QueuID { get; set; }
        public string FromTO { get; set; }
        public string ReservationKey { get; set; }
    }

    public class SlotTime
    {
        public int No { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public bool Status { get; set; }
        public int QueuID { get; set; }
        public string ReservationKey { get; set; }
    }

    /// <summary>
    /// m_-prefixed reservation fields plus an int Result; member names match SlotReservation one
    /// for one.
    /// </summary>
    public class WalkinReservation
    {
        public int m_QueuID { get; set; }
        public int m_SlotNo { get; set; }
        public int m_PationtID { get; set; }
        public string m_inDate { get; set; }
        public string m_timeFrom { get; set; }
        public string m_timeTo { get; set; }
        public int m_ResID { get; set; }
        public int Result { get; set; }
        /// <summary>
        /// These five name fields are typed object here but string in SlotReservation, so moving
        /// values between the two types needs a conversion.
        /// </summary>
        public object m_PName { get; set; }
        public object m_Prelation { get; set; }
        public object m_ShName { get; set; }
        public object m_DrName { get; set; }
        public object m_DepName { get; set; }
    }

    /// <summary>
    /// Same members as WalkinReservation, with the five trailing name fields typed string.
    /// </summary>
    public class SlotReservation
    {
        public int m_QueuID { get; set; }
        public int m_SlotNo { get; set; }
        public int m_PationtID { get; set; }
        public string m_inDate { get; set; }
        public string m_timeFrom { get; set; }
        public string m_timeTo { get; set; }
        public int m_ResID { get; set; }
        /// <summary>
        /// Result is an int that stays 0 unless assigned; nothing here gives meaning to its values.
        /// </summary>
        public int Result { get; set; }
        public string m_PName { get; set; }
        public string m_Prelation { get; set; }
        public string m_ShName { get; set; }
        public string m_DrName { get; set; }
        public string m_DepName { get; set; }
    }

}
