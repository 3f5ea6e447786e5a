/*
 * Chooses the chat cell template for each message by comparing the message's sender ID with the
 * logged-in user's ID. Both IDs are compared after whitespace normalization. A mismatch gives the
 * incoming cell and a match gives the outgoing cell. The logged-in ID comes from the student
 * helper or the doctor helper, depending on the current user type.
 */
using System;
using Xamarin.Forms;
using CytaRex.Forms;
using CytaRex.Models;
using PELDADOR.Enums;
using PELDADOR.Helpers;
using System.Text.RegularExpressions;

namespace CytaRex.CustomViews
{
	class MessagesDetailsChatTemplateSelector : DataTemplateSelector
	{
		DataTemplate incomingDataTemplate;
		DataTemplate outgoingDataTemplate;
        string logedin_ID;

		public MessagesDetailsChatTemplateSelector()
		{
			this.incomingDataTemplate = new DataTemplate(typeof(MessagesDetailsIncomingCell));
			this.outgoingDataTemplate = new DataTemplate(typeof(MessagesDetailsOutgoningCell));
		}

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			var messageVm = item as MsgReplies;
			if (messageVm == null)
				return null;
            // Runs of whitespace collapse to one space and the ends are trimmed, so " 123 " and
            // "123" compare equal.
            string reciever_ID = Regex.Replace(messageVm.SenderID, @"\s+", " ").Trim();

            if (UserHelper.sharedHelper().userType == (int)UserType.Student){
                logedin_ID = Regex.Replace(StudentServicesHelper.sharedHelper().stdID.Trim(), @"\s+", " ").Trim();
            }
            else
            {
                logedin_ID = Regex.Replace(DoctorServicesHelper.sharedHelper().docID.Trim(), @"\s+", " ").Trim();

            }
      
            if (!reciever_ID.Equals(logedin_ID))
				return incomingDataTemplate;
			return outgoingDataTemplate;
		}
	}
}
