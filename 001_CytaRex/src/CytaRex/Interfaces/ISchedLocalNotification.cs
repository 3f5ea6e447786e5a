/*
 * Declares scheduling iOS local notifications by id, weekday, hour and minute, and cancelling them
 * all.
 */
namespace CytaRex.Interfaces
{
    public interface ISchedLocalNotification
    {
        void LocalNotifaction_iOS(int id, int iOsNotiWeekDay, int iOsNotiHour, int iOsNotiMin, string iOsNotiTitle, string iOsNotiBody);

        void CancelAlliOsLocalNotifications_iOS();
    }
}
