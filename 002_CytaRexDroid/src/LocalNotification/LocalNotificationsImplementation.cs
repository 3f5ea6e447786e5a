/*
 * Android implementation of ILocalNotifications, registered with the Xamarin.Forms
 * DependencyService. Immediate notifications go straight to NotificationManager; scheduled ones
 * set an RTC wakeup alarm whose broadcast reaches ScheduledNotificationReceiver, which shows them
 * then. The notification id doubles as the alarm's request code, and a static set records
 * scheduled ids so CancelAll can cancel their alarms.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using CytaRex.Droid.LocalNotification;
using CytaRex.PluginsHelp.LocalNotifications.Abstractions;

[assembly: Xamarin.Forms.Dependency(typeof(LocalNotificationsImplementation))]
namespace CytaRex.Droid.LocalNotification
{
    public class LocalNotificationsImplementation : ILocalNotifications
    {
        /// <summary>
        /// Static, so all instances share it; it holds only ids scheduled since the process
        /// started.
        /// </summary>
        static readonly HashSet<int> scheduledIds = new HashSet<int>();

        public void Show(string title, string body, int id = 0)
        {
            var builder = new NotificationCompat.Builder(Application.Context, MainActivity.CHANNEL_ID)
                      .SetContentTitle(title)
                      .SetSmallIcon(Resource.Drawable.Icon1)
                      .SetContentText(body)
                      .SetAutoCancel(true);

            // Reusing an id replaces the notification already shown under it; AutoCancel removes
            // it when tapped.
            NotificationManager.FromContext(Application.Context).Notify(id, builder.Build());
        }

        public void Show(string title, string body, int id, DateTime notifyTime)
        {
            var intent = new Intent(Application.Context, typeof(ScheduledNotificationReceiver));
            intent.PutExtra("title", title);
            intent.PutExtra("body", body);
            intent.PutExtra("id", id);

            // DateTimeOffset honours notifyTime's Kind: Local or Unspecified times use the device
            // offset, Utc times offset zero.
            AlarmManager().Set(AlarmType.RtcWakeup, new DateTimeOffset(notifyTime).ToUnixTimeMilliseconds(), Alarm(id, intent));
            scheduledIds.Add(id);
        }

        public void Cancel(int id)
        {
            // This intent has no extras yet still matches the scheduled one, since Android
            // compares PendingIntents by request code and intent target, not extras.
            AlarmManager().Cancel(Alarm(id, new Intent(Application.Context, typeof(ScheduledNotificationReceiver))));
            NotificationManager.FromContext(Application.Context).Cancel(id);
            scheduledIds.Remove(id);
        }

        public void CancelAll()
        {
            foreach (var id in new List<int>(scheduledIds))
            {
                AlarmManager().Cancel(Alarm(id, new Intent(Application.Context, typeof(ScheduledNotificationReceiver))));
            }
            scheduledIds.Clear();
            NotificationManager.FromContext(Application.Context).CancelAll();
        }

        static AlarmManager AlarmManager()
        {
            return (AlarmManager)Application.Context.GetSystemService(Context.AlarmService);
        }

        static PendingIntent Alarm(int id, Intent intent)
        {
            // UpdateCurrent makes a repeat call with the same id replace the stored extras.
            return PendingIntent.GetBroadcast(Application.Context, id, intent, PendingIntentFlags.UpdateCurrent);
        }
    }

    public class ScheduledNotificationReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // A missing id extra falls back to 0.
            new LocalNotificationsImplementation().Show(intent.GetStringExtra("title"), intent.GetStringExtra("body"), intent.GetIntExtra("id", 0));
        }
    }
}
