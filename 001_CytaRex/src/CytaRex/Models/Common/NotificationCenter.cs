/*
 * NotificationCenterModel, internal by default, holds one notification's ID, text, Status,
 * SentDate, unread count, background and HyperLink; UnReadcount wraps only an int.
 */
namespace CytaRex.Models.Common
{
    class NotificationCenterModel
    {
        public int NotificationID { get; set; }
        public string NotificationText { get; set; }
        public bool Status { get; set; }
        public string SentDate { get; set; }
        public int UnReadCount { get; set; }
        public string BackgroundUnRead { get; set; }
        public string HyperLink { get; set; }
    }

    public class UnReadcount
    {
        public int UnReadCount { get; set; }
    }
}
