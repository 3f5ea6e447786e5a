// Stand-in for AndroidX (Core, fingerprint: the phone has no sensor), Firebase messaging and Azure Notification Hubs: permissions kept in a file, registrations printed as "[phone] ...".
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android;
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public class Builder
        {
            readonly Notification notification = new Notification();
            public Builder(Context context, string channelId) { }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            /// <summary>
            /// The icon, auto-cancel and show-when values are ignored in this stub, while the
            /// AndroidX builder stores them on the notification it builds.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetShowWhen(bool show) => this;
            public Notification Build() => notification;
        }
    }

    public static class ActivityCompat
    {
        /// <summary>
        /// This stub grants every requested permission at once and appends it to the grants file.
        /// AndroidX shows the system prompt and reports the outcome through
        /// OnRequestPermissionsResult.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            File.AppendAllLines(AndroidX.Core.Content.ContextCompat.GrantsFile, permissions);
            Phone.Say($"{activity.GetType().Name} asked for {string.Join(", ", permissions)}: allowed");
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        internal static string GrantsFile => Path.Combine(Phone.Dir, "granted_permissions");
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) =>
            File.Exists(GrantsFile) && File.ReadAllLines(GrantsFile).Contains(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
    }
}

namespace AndroidX.Core.Hardware.Fingerprint
{
    public class FingerprintManagerCompat
    {
        public static FingerprintManagerCompat From(Context context) => new FingerprintManagerCompat();
        /// <summary>
        /// This is fixed at false in this stub, while AndroidX asks the device's fingerprint
        /// hardware.
        /// </summary>
        public bool IsHardwareDetected => false;
        public bool HasEnrolledFingerprints => false;
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Service
    {
        public virtual void OnNewToken(string token) { }
        public virtual void OnMessageReceived(RemoteMessage message) { }
    }

    public class RemoteMessage
    {
        readonly Notification notification;
        public RemoteMessage(IDictionary<string, string> data, string body = null)
        {
            Data = data;
            notification = body == null ? null : new Notification(body);
        }
        public IDictionary<string, string> Data { get; }
        public Notification GetNotification() => notification;

        public class Notification
        {
            public Notification(string body) => Body = body;
            public string Body { get; }
        }
    }
}

namespace WindowsAzure.Messaging
{
    public class Registration
    {
        public Registration(string pnsHandle, string[] tags) { PNSHandle = pnsHandle; Tags = tags; }
        public string PNSHandle { get; }
        public string[] Tags { get; }
    }

    public class NotificationHub
    {
        readonly string path;
        public NotificationHub(string notificationHubPath, string connectionString, Context context) => path = notificationHubPath;
        public Registration Register(string pnsHandle, params string[] tags)
        {
            Phone.Say($"hub {path} registered {pnsHandle} with tags {string.Join(", ", tags)}");
            return new Registration(pnsHandle, tags);
        }
    }
}

namespace WindowsAzure.Messaging.NotificationHubs
{
    public interface INotificationMessage
    {
        string Title { get; }
        string Body { get; }
    }

    public interface INotificationListener
    {
        void OnPushNotificationReceived(Context context, INotificationMessage message);
    }

    public static class NotificationHub
    {
        public static INotificationListener Listener { get; private set; }
        public static void SetListener(INotificationListener listener) => Listener = listener;
    }
}
