/*
 * Sends new messages and replies for the current user and reports success as a bool. SendMsg
 * receives every address part as an argument and chooses a doctor or student service call.
 * SendReply reads the address parts from the stored schedule, student and message fields instead.
 * It chooses its call by whether a student is set, whether isReply is set, and the user type. Both
 * methods turn IsSendMailChked into a "0" or "1" string and set IsLoading around the service call.
 * Both treat any response containing "true" as success. Reply is the entry point for the message
 * property and rejects empty text before sending.
 */
using CytaRex.ViewModels;
using System;
using System.Threading.Tasks;
using CytaRex.Services.Common;
using CytaRex.Models.Common;
using CytaRex.Models.Academic.Student;
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Academic.Doctor;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Employee;
using PELDADOR.Enums;

namespace CytaRex.ViewModels.Common
{
    class SendMessageViewModel : BaseViewModel
    {

        /// <summary>
        /// The text sent by Reply; SendReply clears it on success.
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// Cleared by SendMsg on success, although SendMsg takes its text as an argument.
        /// </summary>
        public string messages { get; set; }

        /// <summary>
        /// Makes SendReply use the reply endpoints with msgId and msgType, unless a student is set.
        /// </summary>
        public bool isReply { get; set; }
        
        public string msgId { get; set; }

        public string msgType { get; set; }

        bool _IsSendMailChked;
        

        /// <summary>
        /// Supplies DOCTOR_ID, CRN and TERM to SendReply for the student and non-reply branches, so
        /// it must be set for those paths.
        /// </summary>
        Schedule schedule { get; set; }

        SectionStudent student { get; set; }


        public bool IsSendMailChked
        {
            get => _IsSendMailChked; set => SetProperty(ref _IsSendMailChked, value);
        }

        public SendMessageViewModel(Schedule scheduleP)
        {
            try
            {
                schedule = scheduleP;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// With a student set, SendReply always messages that student, whatever isReply or the user
        /// type.
        /// </summary>
        public SendMessageViewModel(SectionStudent _student , Schedule scheduleP)
        {
            try
            {
                student = _student;
                schedule = scheduleP;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Used for replies, which need only msgId, msgType and message.
        /// </summary>
        public SendMessageViewModel()
        {
        }

        /// <summary>
        /// Chooses the route by caller. A doctor with onestu messages STUDENT_ID alone, and a
        /// doctor without it messages the whole CRN section. Any other user type messages the given
        /// DOCTOR_ID, so STUDENT_ID is used only in the first case. Each route logs its own
        /// analytics event.
        /// </summary>
        public async Task<bool> SendMsg(string msgText, string DOCTOR_ID, string STUDENT_ID, string CRN, string TERM, bool onestu)
        {

            try
            {
                int num = 0;
                // The mail flag is sent as text: "1" when checked and "0" when not.
                if (IsSendMailChked)
                {
                    num = 1;
                }
                string result;
                if (UserServices.sharedHelper().userType == (int)UserType.Doctor)
                {
                    if (onestu)
                    {
                        Analytics.TrackEvent("SendNewMessageToOneStudent-Action", null);
                        
                        IsLoading = true;
                        result = await DoctorServ.sharedHelper().SendMsgToStudent(DOCTOR_ID, STUDENT_ID, CRN, TERM, msgText, num.ToString() + "");
                        // IsLoading is cleared when the await completes; if the call throws,
                        // the catch clears it.
                        IsLoading = false;
                    }
                    else
                    {
                        Analytics.TrackEvent("SendNewMessageToAllStudent-Action", null);
                      
                        IsLoading = true;
                        result = await DoctorServ.sharedHelper().SendMsg(DOCTOR_ID, CRN, TERM, msgText, num.ToString() + "");
                        IsLoading = false;
                    }
                }
                else
                {
                    Analytics.TrackEvent("SendNewMessageToDoctor-Action", null);
                   
                    IsLoading = true;
                    result = await StudentServ.sharedHelper().SendMsg(DOCTOR_ID, CRN, TERM, msgText, num.ToString() + "");
                    IsLoading = false;

                }
                // Success is a substring test, so any response text containing "true" counts. A
                // null response throws, and the catch then returns false.
                if (result.Contains("true"))
                {
                    messages = "";
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                IsLoading = false;
                ExceptionHandler.ExcCatch(e);
                return false;
            }
        }

        /// <summary>
        /// Null or empty text returns false with no service call and no loading state.
        /// </summary>
        public async Task<bool>Reply()
        {
            try
            {
                if (string.IsNullOrEmpty(message))
                {
                    return false;
                }

                return await SendReply(message);
               
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);

                return false;
            }
        }


        public async Task<bool> SendReply(string msgText)
        {
            try
            {
                int num = 0;
                if (IsSendMailChked)
                {
                    num = 1;
                }
                string result;
                // Branch order decides the route: a set student wins over isReply, and isReply
                // wins over the user-type choice. The student branch goes through EmployeeServ
                // with the schedule's doctor, CRN and term.
                if (student != null)
                {
                    IsLoading = true;
                    result = await EmployeeServ.sharedHelper().SendMsgToStudent(schedule.DOCTOR_ID, student.STUDENT_ID, schedule.CRN, schedule.TERM, msgText, num.ToString() + "");
                    IsLoading = false;
                }

                else if (isReply)
                {
                    if (UserServices.sharedHelper().userType == (int)UserType.Doctor)
                    {
                        IsLoading = true;
                        Analytics.TrackEvent("SendReplyMsgToStudent-Action", null);

                        
                        result = await EmployeeServ.sharedHelper().SendReplyMsg(msgId, msgType, msgText, num.ToString() + "");
                        IsLoading = false;
                    }
                    else
                    {
                        IsLoading = true;
                        Analytics.TrackEvent("SendReplyMsgToDoctor-Action", null);

                        
                        result = await StudentServ.sharedHelper().SendReplyMsg(msgId, msgType, msgText, num.ToString() + "");
                        IsLoading = false;
                    }
                }
                else if (UserServices.sharedHelper().userType == (int)UserType.Doctor)
                {

                    IsLoading = true;
                    result = await EmployeeServ.sharedHelper().SendMsg(schedule.DOCTOR_ID, schedule.CRN, schedule.TERM, msgText, num.ToString() + "");
                    IsLoading = false;
                }
                else
                {
                    IsLoading = true;
                    result = await StudentServ.sharedHelper().SendMsg(schedule.DOCTOR_ID, schedule.CRN, schedule.TERM, msgText, num.ToString() + "");
                    IsLoading = false;

                }
                if (result.Contains("true"))
                {
                    // Because the text is cleared, a second Reply on the same instance returns
                    // false until new text is set.
                    message = "";
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                IsLoading = false;
                ExceptionHandler.ExcCatch(e);
                return false;
            }
        }

    }
}
