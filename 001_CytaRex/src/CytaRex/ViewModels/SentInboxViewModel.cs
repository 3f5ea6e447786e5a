/*
 * Loads the messages the current user sent, from student services for students and from employee
 * services otherwise, and prepares each one for display. LoadInboxAndroid decorates the list and
 * raises dataLoaded. ArchiveMsgs archives one message and reloads through LoadInboxAndroid.
 * LoadInbox hands back the raw task with no decoration. Failures are logged to App Center Crashes
 * and reported through fireAlert.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PELDADOR.Models;
using PELDADOR.Helpers;
using PELDADOR.Enums;
using CytaRex.Localization;
using Newtonsoft.Json;
using Microsoft.AppCenter.Crashes;

namespace CytaRex.ViewModels
{
    public class SentInboxViewModel : BaseViewModel
    {
		public delegate void FireAlert(string title, string alert);
		public event FireAlert fireAlert;

        public delegate void DataLoaded();
        public event DataLoaded dataLoaded;
		string arhiving;
		private List<Table> _InboxItems = null;
		public List<Table> InboxItems
		{
			get { return _InboxItems; }
			set
			{
				SetProperty(ref _InboxItems, value);
			}
		}

		public SentInboxViewModel()
		{

		}
		public async void LoadInboxAndroid(bool isArchive)
		{
			
				try
				{
					IsLoading = true;
					if (UserHelper.sharedHelper().userType == (int)UserType.Student)
					{
						InboxItems = await StudentServicesHelper.sharedHelper().GetSentInbox("all", isArchive);
					}
					else
					{
						InboxItems = await EmployeeServiceHelper.sharedHelper().GetSentInbox("all", isArchive);
					}
					// Sets the display fields of each message. Status false gets the stronger
					// #40-alpha white background and one icon, and true gets the #20 alpha and
					// another icon. "P" is the only Msg_Type that clears isCommunicationMsg.
					// hasRecipient_NameData is false for a null or empty name.
					foreach (Table currentTable in InboxItems)
					{
						if (currentTable.Status == false)
						{
							currentTable.Background = "#40FFFFFF";
							currentTable.msgIcon = "inbox_2_icon.png";
						}
						else
						{
							currentTable.Background = "#20FFFFFF";
							currentTable.msgIcon = "inbox_details_2_icon";
						}

						if (currentTable.Msg_Type == "P")
						{
							currentTable.isCommunicationMsg = false;
						}
						else
						{
							currentTable.isCommunicationMsg = true;
						}
						if (String.IsNullOrEmpty(currentTable.Recipient_Name))
						{
							currentTable.hasRecipient_NameData = false;
						}
						else
						{
							currentTable.hasRecipient_NameData = true;
						}
					}
					IsLoading = false;
					this.dataLoaded();
				}
				catch (Exception ex)
				{
					Crashes.TrackError(ex);
					IsLoading = false;
					fireAlert("", Messages.NetworkError);
				}
			
		}

		public async void ArchiveMsgs(string msgid, string msgtype, bool isArchive)
		{
			try
			{
				IsLoading = true;
				string response = null;
				// Students archive through student services. Everyone else archives through the
				// doctor services helper, not the employee helper used for loading.
				if (UserHelper.sharedHelper().userType == (int)UserType.Student)
				{
					response = await StudentServicesHelper.sharedHelper().StdArchvieMsg(msgid, msgtype);
				}
				else
				{
					response = await DoctorServicesHelper.sharedHelper().DocArchvieMsg(msgid, msgtype); ;
				}
				// Only the exact text "true" counts as success and triggers a reload. The reload
				// is not awaited and manages IsLoading itself.
				if (response == "true")
				{
					LoadInboxAndroid(isArchive);
				}
				else
				{
					fireAlert("", Messages.NetworkError);
				}
				IsLoading = false;
			}
			catch (Exception ex)
			{
				Crashes.TrackError(ex);
				IsLoading = false;
				fireAlert("", Messages.NetworkError);
			}
		}



		/// <summary>
		/// Returns the service task directly, so the catch sees only exceptions thrown while
		/// starting the call. An exception inside the task reaches whoever awaits it.
		/// </summary>
		public Task<List<Table>> LoadInbox(bool isArchive)
		{
		    try {
				if (UserHelper.sharedHelper().userType == (int)UserType.Student) //Student
				{
					return StudentServicesHelper.sharedHelper().GetSentInbox("all", isArchive);
				}
				else //Employee or Teacher
				{
					return EmployeeServiceHelper.sharedHelper().GetSentInbox("all", isArchive);
				}
			}
			catch (Exception ex)
			{
				Crashes.TrackError(ex);
				IsLoading = false;
				fireAlert("", Messages.NetworkError);
				return null;
			}
		}

		/// <summary>
		/// Maps the user type to S for students, D for doctors and E for anyone else, then requests
		/// the message info. The result is not used here.
		/// </summary>
		public async void getmsginfo(Table msg)
		{
			string userType;
			if (UserHelper.sharedHelper().userType == (int)UserType.Student)
			{ userType = "S"; }
			else if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
			{ userType = "D"; }
			else
			{ userType = "E"; }
			await StudentServicesHelper.sharedHelper().GetMsgInfo(msg.Msg_ID + "", msg.Msg_Type, userType);
		}

	}
}
