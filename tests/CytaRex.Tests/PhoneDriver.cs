using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using CytaRex.Droid;
using Xunit;

namespace CytaRex.Tests
{
    [CollectionDefinition("phone")]
    public class PhoneCollection : ICollectionFixture<ServerFixture> { }

    public class ServerFixture
    {
        public ServerFixture()
        {
            Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("cytarex-home").FullName);
            UniversityServices.Server.Start();
        }
    }

    // Plays the user as stubs/Phone does: starts MainActivity, reads the screen as text, acts on a line by its text.
    public class PhoneDriver
    {
        public readonly MainActivity Activity = new MainActivity();
        Screen screen;

        public PhoneDriver(bool forgetSavedLogin = true)
        {
            var saved = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".cytarex");
            if (forgetSavedLogin && Directory.Exists(saved)) Directory.Delete(saved, true);
            // A phone starts the app in a process of its own: no earlier phone's menu still listens for the user's type, and rebuilds its cached main views.
            typeof(UserHelper).GetField(nameof(UserHelper.userTypeChanged), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(UserHelper.sharedHelper(), null);
            Activity.Create();
        }

        public string Look(int quietMs = 100)
        {
            Activity.Settle(quietMs);
            screen = new Screen();
            return Activity.Dialogs.Count > 0 ? screen.Dialog(Activity.Dialogs.Peek()) : screen.Page(Activity.CurrentPage);
        }

        public string Do(string text, string argument = null)
        {
            var shown = Look();
            var line = Regex.Match(shown, @"\[(\d+)\](?: row:| \(tap\))?\s*[^\n\[]*" + Regex.Escape(text));
            Assert.True(line.Success, $"no action '{text}' on:\n{shown}");
            screen.Actions[int.Parse(line.Groups[1].Value) - 1](argument);
            return Look();
        }

        public string Answer(string reply)
        {
            Look();
            Screen.Answer(Activity.Dialogs.Dequeue(), reply);
            return Look();
        }

        public string Menu()
        {
            ((Xamarin.Forms.FlyoutPage)Xamarin.Forms.Application.Current.MainPage).IsPresented = true;
            return Look();
        }

        public string Back()
        {
            Activity.OnBackPressed();
            return Look();
        }
    }
}
