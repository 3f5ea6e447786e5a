/*
 * Validates and sends a message typed into a form, choosing one of five service calls. The choice
 * depends on whether a student was supplied, whether the message answers an existing one, and the
 * signed-in user's type. The parameterless SendMsg checks the bound message text and logs an
 * analytics event, then hands off to SendMsg(string). Results and validation problems reach the
 * page only through the fireAlert event, so a page must subscribe before sending. IsLoading is
 * raised around each service call and announced through this class's own PropertyChanged event.
 */
using CytaRex.Localization.Academic.Doctor;
using CytaRex.Localization;
using CytaRex.Models.Academic.Student;
using CytaRex.Models.Common;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using PELDADOR.Enums;
using Xamarin.Forms;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CytaRex.ViewModels.Academic
{
    public class SendMsgViewModel : BaseViewModel, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// When set, this takes precedence over reply mode and the user type, and the message goes
		/// straight to this student.
		/// </summary>
		private SectionStudent student { get; set; }
		/// <summary>
		/// Supplies the doctor ID, CRN and term for every non-reply send. The parameterless
		/// constructor leaves it null, so without a schedule only the reply branch avoids reading
		/// it.
		/// </summary>
		private Schedule schedule;
		public event PropertyChangedEventHandler PropertyChanged;
		public delegate void FireAlert(string title, string alert);
		public event FireAlert fireAlert;
		public System.Windows.Input.ICommand sendMsgCommand { get; set; }
		public string message { get; set; }
		/// <summary>
		/// Together with msgId and msgType, this selects the reply branch, and it is checked only
		/// when no student is set.
		/// </summary>
		public bool isReply { get; set; }
		public string msgId { get; set; }
		public string msgType { get; set; }

		
		private bool _IsSendMailChked;
		public bool IsSendMailChked
		{
			get => _IsSendMailChked;
			set => SetProperty(ref _IsSendMailChked, value);
		}

        #region constructors
        public SendMsgViewModel(Schedule scheduleP)
        {
			schedule = scheduleP;
        }

		public SendMsgViewModel(SectionStudent _student, Schedule scheduleP)
		{
			student = _student;
			schedule = scheduleP;
		}

		public SendMsgViewModel()
		{
			
		}
        #endregion

        #region Methods
        public async Task<Boolean> SendMsg()
		{
			try
			{
				// Null or empty text stops here, before any analytics or network call, and returns
				// false.
				if (string.IsNullOrEmpty(message))
				{
					fireAlert(Messages.Error, LocalSendDocMsg.AlertRequiredMsg);
					return false;
				}
				Microsoft.AppCenter.Analytics.Analytics.TrackEvent("SendMessage-View-Action");

				return await SendMsg(message);
			}
			catch(Exception er)
			{
				ExceptionHandler.ExcCatch(er);
				return false;
			}
		}

		public async Task<Boolean> SendMsg(string msgText)
		{
			try
			{
				// The mail flag is sent as a string: checked gives "1" and unchecked gives "0".
				int mailNum = 0;
				if(IsSendMailChked)
				{
					mailNum = 1;
				}

                string respStr;
                
				if (student != null)
				{
					IsLoading = true;
					PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsLoading)));
					respStr = await EmployeeServ.sharedHelper().SendMsgToStudent(schedule.DOCTOR_ID, student.STUDENT_ID, schedule.CRN, schedule.TERM, msgText,mailNum + "");
					IsLoading = false;
					PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsLoading)));

				}
				else if(isReply)
				{
					if(UserServices.sharedHelper().userType == (int)UserType.Doctor)
					{
						IsLoading = true;
						PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsLoading)));
						respStr = await EmployeeServ.sharedHelper().SendReplyMsg(msgId, msgType, msgText,mailNum + "");
						IsLoading = false;
						PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsLoading)));
					}

					else
                    {
						IsLoading = true;
						PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsLoading)));
						respStr = await StudentServ.sharedHelper().SendReplyMsg(msgId, msgType, msgText,mailNum + "");
						IsLoading = false;
						PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsLoading)));
					}	
				}
				else
				{
					if (UserServices.sharedHelper().userType == (int)UserType.Doctor)
					{
						IsLoading = true;
						PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsLoading)));
						respStr = await EmployeeServ.sharedHelper().SendMsg(schedule.DOCTOR_ID, schedule.CRN, schedule.TERM, msgText,mailNum + "");
						IsLoading = false;
						PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsLoading)));

					}
					else
					{
						IsLoading = true;
						PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsLoading)));
						respStr = await StudentServ.sharedHelper().SendMsg(schedule.DOCTOR_ID, schedule.CRN, schedule.TERM, msgText,mailNum + "");
						IsLoading = false;
						PropertyChanged(this, new PropertyChangedEventArgs(nameof(IsLoading)));
					}
				}
				

				// Any response containing "true" counts as success. On success the bound message
				// text is cleared.
				if (respStr.Contains("true"))
				{
					fireAlert("", LocalSendDocMsg.AlertComfirmation);
					message = "";
					return true;
				}
				fireAlert("", LocalSendDocMsg.AlertNotComfirmation);
				return false;
			}
			catch(Exception er)
			{
				// Resets the loading flag in case the exception interrupted a service call after
				// the flag was raised.
				IsLoading = false;
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsLoading)));
				ExceptionHandler.ExcCatch(er);
				return false;
			}
		}

        #endregion
    }
}
