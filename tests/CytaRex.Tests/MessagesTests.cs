/*
 * Tests the notification center, the notification settings and the message threads between
 * students and doctors, using PhoneDriver and the LogIn, LogOut and Tap steps. Said captures
 * console output for actions that the app only logs, such as opening a link or copying text. Bell
 * reads the first toolbar icon's file, which tells whether unread notifications remain. Several
 * tests send from one account, log out and log in as the other to check delivery.
 */
using System;
using System.IO;
using CytaRex.Forms;
using Xamarin.Forms;
using Xunit;

namespace CytaRex.Tests
{
    [Collection("phone")]
    public class MessagesTests
    {
        /// <summary>
        /// Swaps Console.Out for the duration of act and restores it in finally even if act throws;
        /// returns everything written meanwhile.
        /// </summary>
        static string Said(Action act)
        {
            var was = Console.Out;
            var said = new StringWriter();
            Console.SetOut(said);
            try { act(); } finally { Console.SetOut(was); }
            return said.ToString();
        }

        /// <summary>
        /// Assumes the bell is the first toolbar item with a file icon; any other source makes the
        /// cast throw.
        /// </summary>
        static string Bell(Page page) => ((FileImageSource)page.ToolbarItems[0].IconImageSource).File;

        [Fact]
        public void NotificationCenterMarksAllReadOpensALinkAndCopiesAText()
        {
            var phone = new PhoneDriver();
            phone.LogIn("1900001", "ahmad123");
            var home = phone.Activity.CurrentPage;
            Assert.Equal("notifications_button1.png", Bell(home));

            phone.Do("toolbar");
            Assert.IsType<NotificationCenterView>(phone.Activity.CurrentPage);
            Assert.Contains("[phone] open https://www.university.example/grades", Said(() => phone.Do("open: https://www.university.example/grades")));
            Assert.Contains("[phone] copy ملتقى التوظيف السنوي", Said(() => phone.Do("link: ملتقى التوظيف السنوي")));

            phone.Back();
            // Returning from the center switches the icon to the file without the 1, so visiting
            // the center marked everything read.
            Assert.Equal("notifications_button.png", Bell(home));
        }

        [Fact]
        public void NotificationSettingsKeepTheChosenTypes()
        {
            var phone = new PhoneDriver();
            phone.LogIn("1900002", "sara123");
            // The first toolbar action opens the notification center, and the second, from the
            // center, opens its settings.
            phone.Do("toolbar");
            phone.Do("toolbar");
            Assert.IsType<NetificationsCenterSettingView>(phone.Activity.CurrentPage);
            // With above, Tap looks backward from the label for "switch: off" and takes the number
            // that opens that line; for example "[5] switch: off" before the label calls action 5.
            phone.Tap("الأخبار والفعاليات", "switch: off", above: true);

            phone.Back();
            phone.Do("toolbar");
            // The regex requires the switched-on line directly before the label, so the setting
            // was kept after leaving and reopening the page.
            Assert.Matches(@"switch: on\s+الأخبار والفعاليات", phone.Look(300));
            phone.Tap("الأخبار والفعاليات", "switch: on", above: true);
            phone.Back();
            phone.Do("toolbar");
            // Turning it off again leaves no switch on, so the setting is kept in both directions.
            Assert.DoesNotContain("switch: on", phone.Look(300));
        }

        [Fact]
        public void DoctorArchivesAStudentsMessageAndSeesHisSentOnes()
        {
            var phone = new PhoneDriver();
            phone.LogIn("1900002", "sara123");
            phone.Menu();
            phone.Tap("الجدول");
            phone.Tap("STAT-110", "محادثة");
            phone.Do("editor", "May I submit STAT-110 homework late?");
            phone.Do("link: إرسال");
            phone.Answer("1");
            phone.LogOut();

            phone.LogIn("4002", "mona123");
            phone.Menu();
            phone.Tap("البريد الوارد");
            Assert.IsType<MessagesTabLayout>(phone.Activity.CurrentPage.Parent);
            // Takes the long-press action that follows the message, and option "1" of its dialog
            // archives it.
            phone.Tap("May I submit STAT-110", "hold:");
            phone.Answer("1");
            Assert.DoesNotContain("May I submit STAT-110", phone.Look());
            phone.Do("toolbar: Archive");
            Assert.Contains("May I submit STAT-110", phone.Look(300));
            phone.Back();
            phone.Do("tab: الرسائل المرسلة");
            Assert.Contains("يرجى مراجعتي في الساعات المكتبية", phone.Look(300));
            phone.LogOut();
        }

        /// <summary>
        /// Opens the menu and parses the line after the inbox entry as the unread count; for
        /// example "البريد الوارد" followed by " 3" gives 3. A non-numeric next line throws, and
        /// with no inbox line the index becomes 0, so the first line is parsed.
        /// </summary>
        static int Badge(PhoneDriver phone)
        {
            var menu = phone.Menu().Split('\n');
            return int.Parse(menu[Array.FindIndex(menu, l => l.Contains("البريد الوارد")) + 1].Trim());
        }

        [Fact]
        public void ReadingAThreadLowersTheBadgeAndCopiesAndAReplyReachesTheOtherSide()
        {
            var phone = new PhoneDriver();
            phone.LogIn("1900001", "ahmad123");
            var unread = Badge(phone);
            phone.Tap("البريد الوارد");
            phone.Tap("دكتور هل يمكن تأجيل");
            Assert.IsType<MessagesDetailsView>(phone.Activity.CurrentPage);
            Assert.Contains("نعم يمكن التسليم", phone.Look(300));
            Assert.Equal(unread - 1, Badge(phone));
            ((FlyoutPage)Application.Current.MainPage).IsPresented = false;

            Assert.Contains("[phone] copy دكتور هل يمكن تأجيل", Said(() => phone.Do("link: دكتور هل يمكن تأجيل")));
            phone.Do("editor", "Thank you, doctor");
            // The send icon appears on the screen as its file name, so Do matches it by that text.
            phone.Do("send_button.png");
            phone.Answer("1");
            Assert.Contains("Thank you, doctor", phone.Look(300));

            phone.LogOut();
            phone.LogIn("4001", "khalid123");
            phone.Menu();
            phone.Tap("البريد الوارد");
            // The reply must show in the same thread on the doctor's side.
            Assert.Contains("Thank you, doctor", phone.Tap("دكتور هل يمكن تأجيل"));
        }

        [Fact]
        public void AnEmptyReplyIsRefusedAndAnEmptyArchiveSaysSo()
        {
            var phone = new PhoneDriver();
            phone.LogIn("1900002", "sara123");
            phone.Menu();
            phone.Tap("البريد الوارد");
            phone.Tap("يرجى مراجعتي في الساعات المكتبية");
            phone.Do("send_button.png");
            // An empty reply raises the required-message alert, and option "1" dismisses it.
            Assert.Contains("الرسالة مطلوبة", phone.Look());
            phone.Answer("1");

            phone.Back();
            phone.Do("toolbar: Archive");
            Assert.Contains("لا توجد رسائل", phone.Look(300));
        }
    }
}
