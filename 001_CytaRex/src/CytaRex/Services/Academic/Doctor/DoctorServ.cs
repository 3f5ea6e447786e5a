/*
 * Doctor-side service calls: each builds a form-encoded parameter string, posts it with
 * NetworkService.POST2, unwraps the reply with getJSON and deserializes it with Json.NET. Inbox
 * reads pick a doctor or employee endpoint by the current user type and send the docID held by the
 * base class, which Clear resets. Failures go to ExceptionHandler and come back as null instead of
 * being thrown. Sending messages is passed on to the EmployeeServ singleton.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using CytaRex.Helpers;
using CytaRex.Models.Academic.Doctor;
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using Newtonsoft.Json;
using PELDADOR.Enums;
using PELDADOR.Helpers;

namespace CytaRex.Services.Academic.Doctor
{
    class DoctorServ : DoctorServicesHelper
    {
        /// <summary>
        /// Casts the base singleton, so it only works when that shared object was created as a
        /// DoctorServ; otherwise the cast throws.
        /// </summary>
        public static new DoctorServ sharedHelper()
        {
            return (DoctorServ)DoctorServicesHelper.sharedHelper();
        }

        /// <summary>
        /// After this, inbox calls send an empty DocID, because UrlEncode of null gives null, which
        /// concatenates as nothing.
        /// </summary>
        public void Clear()
        {
            try
            {
                docID = null;
                docName = null;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public new async Task<List<AttendanceSectionStudents>> GetDoctorAttendanceSectionStudents(string TERM_CODE, string ITEM_CODE, float SESSION_SEQUENCE)
        {
            try
            {
                var parms = "Pass=" + PublicServicesHelper.PASS + "&TermCode=" + WebUtility.UrlEncode(TERM_CODE) + "&ItemCode=" + WebUtility.UrlEncode(ITEM_CODE) + "&SessionSequence=" + SESSION_SEQUENCE;
                var result = await NetworkService.sharedService().POST2(ServiceUrls.PELDADORDocGetSectionStudents, parms);
                // A reply without the expected XML wrapper becomes "No Result", which fails to
                // deserialize and ends in the catch, giving null.
                return JsonConvert.DeserializeObject<List<AttendanceSectionStudents>>(getJSON(result));
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }

        public Task<List<InboxModel>> GetInbox(string Flag, bool isArchive)
        {
            return GetMessages(Flag, isArchive ? ServiceUrls.PELDADORGetDoctorArchiveMessages : ServiceUrls.PELDADORGetDoctorMessages);
        }

        public Task<List<InboxModel>> GetSentInbox(string Flag, bool isArchive)
        {
            // In archive mode this reads the same endpoint as GetInbox.
            return GetMessages(Flag, isArchive ? ServiceUrls.PELDADORGetDoctorArchiveMessages : ServiceUrls.PELDADORGetDoctorSentMsgs);
        }

        private async Task<List<InboxModel>> GetMessages(string Flag, string doctorUrl)
        {
            try
            {
                var inbox = new List<InboxModel>();
                // Only doctors use the endpoint the caller picked; every other user type reads the
                // employee message list, whatever isArchive was.
                var serviceUrl = UserServices.sharedHelper().userType == (int)UserType.Doctor ? doctorUrl : ServiceUrls.PELDADORGetEmpMsgs;
                var parms = "DocID=" + WebUtility.UrlEncode(docID) + "&Pass=" + PublicServicesHelper.PASS + "&flag=" + WebUtility.UrlEncode(Flag);
                var json = getJSON(await NetworkService.sharedService().POST2(serviceUrl, parms));
                // The reply is expected as {"Table":[...]}: removing the 9-character prefix and
                // the final brace leaves the bare array. Any other shape, such as a space before
                // "Table", leaves the list empty.
                if (json.StartsWith("{\"Table\":"))
                {
                    json = json.Remove(0, 9);
                    inbox = JsonConvert.DeserializeObject<List<InboxModel>>(json.Remove(json.Length - 1, 1));
                }
                // Labels are set only when the first row has no msgcount; doctors get one fixed
                // Arabic label and all other users another.
                if (inbox.Count > 0 && inbox[0].msgcount == null)
                {
                    foreach (var item in inbox)
                    {
                        item.SENDER_TYPE = UserServices.sharedHelper().userType == (int)UserType.Doctor ? "الطالب:" : "المرسل:";
                    }
                }
                return inbox;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }

        public Task<string> SendMsg(string doctorId, string crn, string termCode, string msgText, string sendMail)
        {
            return EmployeeServ.sharedHelper().SendMsg(doctorId, crn, termCode, msgText, sendMail);
        }

        public Task<string> SendMsgToStudent(string doctorId, string studentId, string crn, string termCode, string msgText, string sendMail)
        {
            return EmployeeServ.sharedHelper().SendMsgToStudent(doctorId, studentId, crn, termCode, msgText, sendMail);
        }
    }
}
