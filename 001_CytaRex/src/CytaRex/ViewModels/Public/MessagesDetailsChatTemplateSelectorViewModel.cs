/*
 * Chooses the chat bubble template for each message reply: a reply whose sender ID matches the
 * signed-in user's ID uses the outgoing cell, and every other reply uses the incoming cell. The
 * signed-in ID comes from the student service or the doctor service, depending on the current user
 * type. Both IDs are whitespace-normalised and then compared exactly and case-sensitively. As a
 * side effect, the first selection for each reply rewrites its Sent_Date in place as a short
 * date-time string.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using CytaRex.Models.Common;
using CytaRex.Services.Academic.Doctor;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.Views.Academic;
using PELDADOR.Enums;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Public
{
    class MessagesDetailsChatTemplateSelectorViewModel : DataTemplateSelector
    {
        private DataTemplate incomingDataTemplate;
        private DataTemplate outgoingDataTemplate;
        private String logedin_ID;
        /// <summary>
        /// Weak-keyed set of replies whose date has already been reformatted. An entry goes away
        /// when its model is collected, and while it lives, re-rendering a cell does not parse the
        /// already formatted date again.
        /// </summary>
        private static readonly ConditionalWeakTable<InboxMsgRepliesModel, object> formattedItems = new ConditionalWeakTable<InboxMsgRepliesModel, object>();
        public MessagesDetailsChatTemplateSelectorViewModel()
        {
            try
            {
                incomingDataTemplate = new DataTemplate(typeof(Forms.MessagesDetailsIncomingCell));
                outgoingDataTemplate = new DataTemplate(typeof(Forms.MessagesDetailsOutgoningCell));
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            try
            {
                // Items that are not InboxMsgRepliesModel get a null template.
                var detailItem = item as InboxMsgRepliesModel;

                if (detailItem is null)
                    return null;

                // Collapses every run of whitespace to one space and trims, so "  12   34 "
                // becomes "12 34".
                var _messageDetailsID = Regex.Replace(detailItem.SenderID, @"\s+", " ").Trim();

                if (UserServices.sharedHelper().userType == (int)UserType.Student)
                {
                    logedin_ID = Regex.Replace(StudentServ.sharedHelper().stdID.Trim(), @"\s+", " ").Trim();
                }
                else
                {
                    logedin_ID = Regex.Replace(DoctorServ.sharedHelper().docID.Trim(), @"\s+", " ").Trim();
                }
                // This rewrites Sent_Date on the model itself the first time a template is chosen
                // for it. Later selections leave the already formatted value as it is.
                if (!formattedItems.TryGetValue(detailItem, out _))
                {
                    // Sent_Date is parsed with the invariant culture and rewritten with the
                    // current culture's "g" format. If parsing fails, the item is not recorded as
                    // formatted, and the catch returns a null template.
                    detailItem.Sent_Date = DateTime.Parse(detailItem.Sent_Date, CultureInfo.InvariantCulture).ToString("g");
                    formattedItems.Add(detailItem, new object());
                }

                var myTemplateType = _messageDetailsID.Equals(logedin_ID) ? outgoingDataTemplate : incomingDataTemplate;

                return myTemplateType;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
    }
}
