/*
 * Turns each Notification Hubs push message into a local Android notification that, when tapped,
 * opens MainActivity with the message body attached as an extra. It relies on
 * MainActivity.CHANNEL_ID naming a notification channel that already exists.
 */
using System;
using Android.App;
using Android.Content;
using Java.Lang;
using WindowsAzure.Messaging.NotificationHubs;
using static Android.Manifest;

namespace CytaRex.Droid
{
    public class AzureListener : Java.Lang.Object, INotificationListener
    {
        public void OnPushNotificationReceived(Android.Content.Context context, INotificationMessage message)
        {
            Intent resultIntent = new Intent(Application.Context, typeof(MainActivity));
            // ClearTop closes any activities above an existing MainActivity instead of stacking a
            // second copy on top of them.
            resultIntent.AddFlags(ActivityFlags.ClearTop);
            resultIntent.PutExtra("PushNotifParameter", message.Body);


            var pendingIntent = PendingIntent.GetActivity(Application.Context, 0, resultIntent, PendingIntentFlags.OneShot);


            var builder = new AndroidX.Core.App.NotificationCompat.Builder(Application.Context, MainActivity.CHANNEL_ID)
                      .SetContentTitle(message.Title)
                      .SetSmallIcon(Resource.Drawable.Icon1)
                      .SetContentText(message.Body)
                      .SetAutoCancel(true)
                      .SetShowWhen(false)
                      .SetContentIntent(pendingIntent);

            NotificationManager notificationManager = NotificationManager.FromContext(Application.Context);

            // Because the id is always 0, each new push replaces the notification currently shown
            // with that id.
            notificationManager.Notify(0, builder.Build());

        }
    }
}
