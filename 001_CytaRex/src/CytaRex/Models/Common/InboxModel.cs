/*
 * Shapes for inbox messages and their replies. InboxMsgsModel holds a Table list of InboxModel and
 * a Replies list of InboxMsgRepliesModel. InboxModel carries the same two kinds of list, with a
 * Table of IboxMsgInfoModel, next to its own message fields, so one type serves both as a list
 * item and as a container.
 */
using System.Collections.Generic;

namespace CytaRex.Models.Common
{
    public class IboxMsgInfoModel
    {
        public string COURSE { get; set; }
        public string SECTION { get; set; }
        public string MSG { get; set; }
        public bool Status { get; set; }
        public string Sent_Date { get; set; }
        public string SENDER_NAME { get; set; }
        public string Sender_Type_Text { get; set; }
        public string Sender_Color { get; set; }
        public bool IsSectionMsg { get; set; }
        public string Recipient_Name { get; set; }
    }

    public class InboxModel
    {
        /// <summary>
        /// Table and Replies are public fields, not properties, and stay null until assigned, so
        /// readers must check before iterating.
        /// </summary>
        public List<IboxMsgInfoModel> Table;
        public List<InboxMsgRepliesModel> Replies;

        public bool IsSectionMsg { get; set; }
        public int Msg_ID { get; set; }
        public string Msg_Type { get; set; }
        public string COURSE { get; set; }
        public string SECTION { get; set; }
        public string MSG { get; set; }
        public bool Status { get; set; }
        public string Sent_Date { get; set; }
        public string SENDER_NAME { get; set; }
        public string Sender_Type_Text { get; set; }
        public string Sender_Color { get; set; }
        public string Text_Type { get; set; }
        public int Msg_Order { get; set; }
        public string SENDER_TYPE { get; set; }
        /// <summary>
        /// msgcount is a string, so counting or comparing it needs parsing first.
        /// </summary>
        public string msgcount { get; set; }
        public string Background { get; set; }
        public string msgIcon { get; set; }
        public string Msg_Term { get; set; }
        /// <summary>
        /// isUnread, sentVisible, inboxVisible, swipEnabled and IsVisibleLabel are plain bools set
        /// from outside; nothing here derives them from Status or other fields.
        /// </summary>
        public bool isUnread { get; set; }
        public string Recipient_Name { get; set; }
        /// <summary>
        /// Not computed from Recipient_Name; it stays false unless set.
        /// </summary>
        public bool hasRecipient_NameData { get; set; }
        public string NAME { get; set; }
        public string DEC_NO { get; set; }
        public string EMP_NO { get; set; }
        public bool sentVisible { get; set; }
        public bool inboxVisible { get; set; }
        public bool swipEnabled { get; set; }
        public bool IsVisibleLabel { get; set; }
    }

    public class InboxMsgsModel
    {
        public List<InboxModel> Table;
        public List<InboxMsgRepliesModel> Replies;

    }

    public class InboxMsgRepliesModel
    {
        public string SENDER_NAME { get; set; }
        public string SenderID { get; set; }
        public string Sender_Type_Text { get; set; }
        public string Sender_Color { get; set; }
        public string Sent_Date { get; set; }
        public string MSG { get; set; }
        public bool Status { get; set; }
        public string Recipient_Name { get; set; }
    }
}
