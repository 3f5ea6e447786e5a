/*
 * Wraps the doctor attendance web calls. Each method builds a form-style parameter string, posts
 * it through the shared NetworkService, extracts the payload with the base class's getJSON and
 * deserializes it with Json.NET. Callers share one static instance from sharedHelper, and setting
 * docID notifies docIDChanged subscribers. The four read methods catch every exception, report it
 * to App Center Crashes and return whatever model they hold; DoAttend and BulkAttend return null
 * on failure, and DocArchvieMsg lets exceptions propagate. GetDoctorAttendanceSchedule also marks
 * each session as started or not by comparing its start time with the current clock.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CytaRex.Interfaces;
using PELDADOR.Models.Attendance.Doctors;
using System.Globalization;
using Newtonsoft.Json;
using CytaRex;
using Microsoft.AppCenter.Crashes;
using CytaRex.Helpers;
using System;
using System.Net;

namespace PELDADOR.Helpers
{

    public class DoctorServicesHelper :PELDADOR.Core.Helpers.BaseHelper
    {
        /// <summary>
        /// Backing store for docID; in this class it is written only through the setter, so each
        /// change raises docIDChanged.
        /// </summary>
        private string _docID;

        public delegate void DocIDChangedDelegate(string newStdID);
        /// <summary>
        /// Raised synchronously from the docID setter with the new value on every assignment,
        /// including one that repeats the current value or sets null.
        /// </summary>
        public event DocIDChangedDelegate docIDChanged;

        private INetworkService networkService;

        public string docName { get; set; }
        public string docID
        {
            get { return _docID; }
            set
            {
                _docID = value;
                // With no subscribers the event field is null, so this check prevents a
                // NullReferenceException.
                if (docIDChanged != null)
                {
                    docIDChanged(_docID);
                }
            }
        }

        /// <summary>
        /// Created once during type initialization; every sharedHelper call returns this same
        /// object, so docID, docName and event subscribers are shared across the app.
        /// </summary>
        private static readonly DoctorServicesHelper sharedStudentHelper = new CytaRex.Services.Academic.Doctor.DoctorServ();

        public static DoctorServicesHelper sharedHelper()
        {
            return sharedStudentHelper;
        }

        public DoctorServicesHelper()
        {
            networkService = NetworkService.sharedService();
        }

        public async Task<List<AttendanceSections>> GetDoctorAttendanceSchedule()
        {
            List<AttendanceSections> model = new List<AttendanceSections>();
            try
            {


                // No doctor identifier is sent; the request carries only the password.
                var parms = "Pass=" + PublicServicesHelper.PASS;
                var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORDocAttendSch, parms);
                var res = getJSON(result);
                // The model is replaced here, so a failure inside the loop below returns this
                // partly updated list rather than an empty one.
                model = JsonConvert.DeserializeObject<List<AttendanceSections>>(res);

                foreach (AttendanceSections ls in model)
                {
                    // SESSION_START_TIME is read as four leading digits HHmm: "0930" becomes
                    // "09:30:00". A value shorter than four characters makes Substring throw,
                    // which the catch handles.
                    var stTime = ls.SESSION_START_TIME.Substring(0, 2) + ":" + ls.SESSION_START_TIME.Substring(2, 2) + ":00";
                    // Parsing only a time fills in today's date, so the comparison checks whether
                    // today's clock has passed the start time, regardless of SESSION_DATE.
                    DateTime EnterTime = DateTime.ParseExact(stTime, "HH:mm:ss", CultureInfo.InvariantCulture);

                    // Example: at 10:15 a "0930" session gets true and an "1100" session gets
                    // false.
                    if (EnterTime < DateTime.Now)
                    {
                        ls.SESSION_Status = true;
                    }
                    else
                    {
                        ls.SESSION_Status = false;
                    }
                }
                return model;
            }
            catch (Exception ex)
            {
                // Errors are reported to App Center and swallowed, so callers get the current
                // model instead of an exception.
                Crashes.TrackError(ex);
                return model;
            }

        }

        public async Task<List<AttendanceSectionStudents>> GetDoctorAttendanceSectionStudents(string TERM_CODE, string ITEM_CODE, float SESSION_SEQUENCE)
        {
            List<AttendanceSectionStudents> model = new List<AttendanceSectionStudents>();
            try
            {
                // SESSION_SEQUENCE is appended with default float formatting and without URL
                // encoding, unlike the term and item codes.
                var parms = "Pass=" + PublicServicesHelper.PASS + "&TermCode=" + WebUtility.UrlEncode(TERM_CODE) + "&ItemCode=" + WebUtility.UrlEncode(ITEM_CODE) + "&SessionSequence=" + SESSION_SEQUENCE;
                var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORDocGetSectionStudents, parms);
                var res = getJSON(result);
                model = JsonConvert.DeserializeObject<List<AttendanceSectionStudents>>(res);
                foreach (AttendanceSectionStudents ls in model)
                {
                }
                return model;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return model;
            }

        }

        public async Task<DefaultAttendStatus> GetDefaultAttendStatus()
        {
            DefaultAttendStatus model = new DefaultAttendStatus();
            try
            {


                var parms = "Pass=" + PublicServicesHelper.PASS;
                var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORDocGetDefaultAttendStatus, parms);
                var res = getJSON(result);
                // Only the first row is taken; an empty array throws here, and the catch returns
                // the blank DefaultAttendStatus created above.
                model = JsonConvert.DeserializeObject<List<DefaultAttendStatus>>(res)[0];
                return model;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return model;
            }

        }

        public async Task<List<AttendStatus>> GetAttendStatus()
        {
            List<AttendStatus> model = new List<AttendStatus>();
            try
            {


                var parms = "Pass=" + PublicServicesHelper.PASS;
                var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORDocgetAttendStatus, parms);
                var res = getJSON(result);
                model = JsonConvert.DeserializeObject<List<AttendStatus>>(res);
                return model;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return model;
            }

        }

        public async Task<string> DocArchvieMsg(string msgId,string msgType)
        {
            // msgId and msgType are joined with a dash before encoding, so "15" and "2" travel as
            // Msgs=15-2; ArchiverType is fixed to D.
            var parms = "Msgs="+ WebUtility.UrlEncode(msgId + "-"+msgType)+"&ArchiverType=D&" + "Pass=" + PublicServicesHelper.PASS;
            // There is no try/catch in this method, so failures from the post or from getJSON
            // reach the caller.
            var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORArchiveMsgs, parms);
            var res = getJSON(result);
            // Strips any leftover "</boolean>" closing tag from the extracted text, leaving the
            // bare value.
            if (res.Contains("</boolean>"))
            {
                res = res.Replace("</boolean>", "");
 
            }
            return res;
        }

        public async Task<string[]> DoAttend(string TERM_CODE, string ITEM_CODE, string SESSION_SEQUENCE, string StatusCode, string StudentPIDM)
        {
            try
            {
                // ActualTime and Notes are sent empty. The reply is read as a JSON string array,
                // and any failure yields null instead of an array.
                var parms = "TermCode=" + WebUtility.UrlEncode(TERM_CODE) + "&ItemCode=" + WebUtility.UrlEncode(ITEM_CODE) + "&StudentPIDM=" + WebUtility.UrlEncode(StudentPIDM) + "&SessionSequence=" + WebUtility.UrlEncode(SESSION_SEQUENCE) +"&StatusCode=" + WebUtility.UrlEncode(StatusCode) + "&ActualTime=&Notes=&"  + "Pass=" + PublicServicesHelper.PASS;
                var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORDocDoAttend, parms);
                var res = getJSON(result);
                return JsonConvert.DeserializeObject<string[]>(res);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public async Task<string> BulkAttend(string TERM_CODE, string ITEM_CODE,string SESSION_SEQUENCE, string BulkData)
        {
            try
            {
                var parms = "TermCode=" + WebUtility.UrlEncode(TERM_CODE) + "&ItemCode=" + WebUtility.UrlEncode(ITEM_CODE) + "&SessionSequence=" + WebUtility.UrlEncode(SESSION_SEQUENCE) +"&BulkData=" + WebUtility.UrlEncode(BulkData) + "&Pass=" + PublicServicesHelper.PASS;
                var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORDocBulkAttend, parms);
                // The extracted reply text is returned without deserializing; null signals a
                // caught failure.
                return getJSON(result);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }
    }
}
