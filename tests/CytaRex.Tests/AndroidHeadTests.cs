/*
 * Tests the Android head's push handling: a new Firebase token's hub registration, a received
 * Firebase message shown as a local notification, a tapped hub push relaunching the program, and
 * class reminders that a logout cancels. Output captures what the platform layer writes to the
 * console so tests can check registrations, alarms and cancellations. Shown reads the
 * notifications currently posted through the NotificationManager. The "phone" collection makes
 * these tests share one server fixture, and xUnit runs a collection's tests one at a time, so the
 * process-wide console and notification state is never shared between parallel tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using CytaRex.Droid;
using CytaRex.Localization;
using CytaRex.Localization.Academic;
using CytaRex.Localization.Common;
using CytaRex.Localization.Public;
using Firebase.Messaging;
using Plugin.DeviceInfo;
using WindowsAzure.Messaging.NotificationHubs;
using Xunit;

namespace CytaRex.Tests
{
    [Collection("phone")]
    public class AndroidHeadTests
    {
        /// <summary>
        /// Stands in for a hub message; only its title and body reach the listener.
        /// </summary>
        record Push(string Title, string Body) : INotificationMessage;

        /// <summary>
        /// Swaps Console.Out for a StringWriter while act runs and returns all text written
        /// meanwhile; the finally block restores the real writer even when act throws, so later
        /// tests still write to the console.
        /// </summary>
        static string Output(Action act)
        {
            var console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { act(); }
            finally { Console.SetOut(console); }
            return log.ToString();
        }

        static Notification[] Shown() => NotificationManager.FromContext(Application.Context).GetActiveNotifications();

        /// <summary>
        /// Returns the digits that follow each match of pattern and a space, in order; for example
        /// "ScheduledNotificationReceiver 17" yields "17". The caller must escape regex characters
        /// in pattern, as with the bracketed "[phone] notify".
        /// </summary>
        static IEnumerable<string> Ids(string output, string pattern) => Regex.Matches(output, pattern + @" (\d+)").Select(m => m.Groups[1].Value);

        [Fact]
        public void NewTokenIsRegisteredWithTheHubUnderPublicThePlatformAndTheDevice()
        {
            var output = Output(() => new FirebaseService().OnNewToken("token-n1"));

            Assert.Contains($"registered token-n1 with tags Public, Android, {CrossDeviceInfo.Current.Id}", output);
        }

        [Theory]
        [InlineData("Room changed to 204", null)]
        [InlineData(null, "Classes start at 9")]
        public void ReceivedPushIsShownAsALocalNotificationOfItsBodyOrFirstDataValue(string body, string data)
        {
            var phone = new PhoneDriver();

            // With a body the notification must show it, and the data value "unused" must not win;
            // with a null body the "message" data value is the text expected.
            new FirebaseService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string> { ["message"] = data ?? "unused" }, body));
            // Lets the activity settle so the posted notification is active before Shown reads it.
            phone.Look();

            Assert.Contains(Shown(), n => n.Title == "رسالة" && n.Text == (body ?? data));
        }

        [Fact]
        public void TappingAHubPushStartsTheProgramWithItsBodyAsThePushParameter()
        {
            var phone = new PhoneDriver();

            NotificationHub.Listener.OnPushNotificationReceived(Application.Context, new Push("Grades", "grade-posted-n3"));
            Shown().Single(n => n.Text == "grade-posted-n3").ContentIntent.Send();

            // Sending the content intent starts a new activity instance, so the current activity
            // is no longer the driver's.
            Assert.NotSame(phone.Activity, Activity.Current);
            Assert.Equal("grade-posted-n3", XamarinApplication.PushNotifParameter);
            Assert.Same(XamarinApplication.MDPage, Xamarin.Forms.Application.Current.MainPage);
        }

        [Fact]
        public void ScheduleReminderSwitchSchedulesClassRemindersAndLogoutCancelsThem()
        {
            var phone = new PhoneDriver();
            phone.Do(LocalMain.LBLLogin);
            phone.Do(LocalLogin.ENTUserName, "1900001");
            phone.Do(LocalLogin.ENTPassword, "ahmad123");
            phone.Do(LocalLogin.BTNSignIn);
            phone.Look(500);
            phone.Menu();
            phone.Do(Messages.schedule);
            phone.Look(500);

            // Captures the log from turning the reminder switch on and choosing time option "2";
            // the longer wait gives the scheduling time to finish.
            var scheduled = Output(() => { phone.Do("switch: off"); phone.Do(LocalSchedule.PIKSTime, "2"); phone.Look(1000); });
            phone.Menu();
            var loggedOut = Output(() => { phone.Do(Messages.Logout); phone.Look(500); });

            // Reminders scheduled but not yet delivered; for example, scheduled ids 4, 5 and 6
            // with 4 already notified leave 5 and 6, and logout must cancel exactly those. Both
            // sides are sorted before the comparison, so the order of the log lines does not
            // matter.
            var pending = Ids(scheduled, "ScheduledNotificationReceiver").Except(Ids(scheduled, @"\[phone\] notify")).ToList();
            Assert.NotEmpty(pending);
            Assert.Equal(pending.OrderBy(id => id), Ids(loggedOut, "alarm cancelled for ScheduledNotificationReceiver").OrderBy(id => id));
            Assert.Contains("[phone] notifications cleared", loggedOut);
        }
    }
}
