/*
 * Handles Firebase Cloud Messaging events. A new token registers the device with Azure
 * Notification Hubs under three tags. Each incoming message yields a text that is broadcast over
 * Xamarin.Forms MessagingCenter and also shown as a local notification. A failed registration is
 * only logged, so the app keeps running without a hub registration.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Firebase.Messaging;
using CytaRex.Droid.LocalNotification;
using CytaRex.Interfaces;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using WindowsAzure.Messaging;
using Xamarin.Forms;
using static Android.Manifest;

namespace CytaRex.Droid
{
    [Service(Exported = true)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class FirebaseService : FirebaseMessagingService
    {


        public override void OnNewToken(string token)
        {

            base.OnNewToken(token);

            System.Console.WriteLine("FirebaseMessagingService NEW_TOKEN", token);

            // when token is generated, register our device to notification hubs.
            SendRegistrationToServer(token);
        }


        void SendRegistrationToServer(string token)
        {
            // register device with Azure Notification Hubs
            NotificationHub hub = new NotificationHub("<notification-hub-name>", "Endpoint=sb://<your-namespace>.servicebus.windows.net/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=<your-shared-access-key>", this);
            // These tags let the hub reach all devices through "Public", one platform, or only
            // this device by its id.
            List<string> tags = new List<string>();
            tags.Add("Public");
            tags.Add(CrossDeviceInfo.Current.Platform.ToString());
            tags.Add(CrossDeviceInfo.Current.Id);
            var tagsSet = tags;

            try
            {
                // Any exception from Register, such as a network error, is caught and logged
                // below, and the returned registration is not kept.
                Registration registration = hub.Register(token, tagsSet.ToArray());
            }
            catch (Exception ex)
            {
                Log.Error("Azure NotificationHub", ex.Message);
            }
        }

        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);

            // A notification payload supplies its body. A data-only payload supplies the first
            // value of its data map, and First throws if that map is empty.
            string title = string.Empty;

            if (message.GetNotification() != null)
            {
                title = message.GetNotification().Body;
            }
            else
            {
                title = message.Data.Values.First();
            }

            // Subscribers receive the "Update" message with the string as its sender. Any failure
            // here is swallowed so the local notification below still appears.
            try
            {
                // pass the data by MessagingCenter...
                MessagingCenter.Send(title, "Update");
            }
            catch (Exception)
            {
                // ignored
            }

            var localNotifications = new LocalNotificationsImplementation();
            localNotifications.Show(
                   "رسالة", title, 0, DateTime.Now);

            
        }


    }
}
