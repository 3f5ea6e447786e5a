// Stand-in for Mono.Android (Android.*, Java.*): keeps the phone's data under ~/.cytarex and prints "[phone] ..." for what a user would see.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading;
using SkiaSharp;

namespace Android
{
    static class Phone
    {
        public static string Dir => Directory.CreateDirectory(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".cytarex")).FullName;
        public static void Say(string text) => Console.WriteLine("[phone] " + text);
    }

    public class Manifest
    {
        public static class Permission
        {
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.App
{
    using Android.Content;

    public static class Application
    {
        public static Context Context { get; } = new Context();
    }

    public class Activity : Context
    {
        public static Activity Current { get; private set; }
        public Intent Intent { get; set; } = new Intent();
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }
        protected virtual void OnPause() { }
        protected virtual void OnResume() { }
        public void Create(Android.OS.Bundle savedInstanceState = null)
        {
            System.Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory.CreateDirectory(Path.Combine(Phone.Dir, "files")).FullName);
            Current = this;
            OnCreate(savedInstanceState);
        }
        public void Pause() => OnPause();
        public void Resume() => OnResume();
    }

    public class Service : Context { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) => Actions = actions;
        public string[] Actions { get; }
    }

    public enum PendingIntentFlags { UpdateCurrent = 134217728, OneShot = 1073741824 }

    public class PendingIntent
    {
        public Intent Intent { get; private set; }
        public int RequestCode { get; private set; }
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent { Intent = intent, RequestCode = requestCode };
        /// <summary>
        /// Flags and context are ignored and each call makes a new object, whereas Android returns
        /// the existing matching PendingIntent and, with UpdateCurrent, replaces its extras.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent { Intent = intent, RequestCode = requestCode };

        /// <summary>
        /// Delivers at once by constructing the target class and calling it directly, whereas
        /// Android hands the broadcast or activity start to the system, which delivers it later.
        /// </summary>
        public void Send()
        {
            var target = Activator.CreateInstance(Intent.Component);
            if (target is BroadcastReceiver receiver) receiver.OnReceive(Application.Context, Intent);
            else { var activity = (Activity)target; activity.Intent = Intent; activity.Create(); }
        }
    }

    public enum AlarmType { RtcWakeup = 0 }

    public class AlarmManager : Java.Lang.Object
    {
        /// <summary>
        /// Alarms are matched by target class and request code only, ignoring the action and data
        /// that Android also compares.
        /// </summary>
        static readonly Dictionary<(Type, int), Timer> alarms = new Dictionary<(Type, int), Timer>();

        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Drop(operation);
            Phone.Say($"alarm {DateTimeOffset.FromUnixTimeMilliseconds(triggerAtMillis).LocalDateTime:yyyy-MM-dd HH:mm} for {operation.Intent.Component.Name} {operation.RequestCode}");
            Arm(operation, triggerAtMillis, SynchronizationContext.Current ?? new SynchronizationContext());
        }

        public void Cancel(PendingIntent operation)
        {
            if (Drop(operation)) Phone.Say($"alarm cancelled for {operation.Intent.Component.Name} {operation.RequestCode}");
        }

        static bool Drop(PendingIntent operation)
        {
            if (!alarms.Remove((operation.Intent.Component, operation.RequestCode), out var timer)) return false;
            timer.Dispose();
            return true;
        }

        static void Arm(PendingIntent operation, long triggerAtMillis, SynchronizationContext context)
        {
            var wait = Math.Clamp(triggerAtMillis - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), 0, int.MaxValue);
            alarms[(operation.Intent.Component, operation.RequestCode)] = new Timer(_ =>
            {
                if (DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() < triggerAtMillis) Arm(operation, triggerAtMillis, context);
                else context.Post(__ => { alarms.Remove((operation.Intent.Component, operation.RequestCode)); operation.Send(); }, null);
            }, null, wait, Timeout.Infinite);
        }
    }

    public class Notification
    {
        public string Title, Text;
        public PendingIntent ContentIntent;
    }

    public class NotificationManager
    {
        static readonly SortedDictionary<int, Notification> active = new SortedDictionary<int, Notification>();
        public static NotificationManager FromContext(Context context) => new NotificationManager();
        public Notification[] GetActiveNotifications() => new List<Notification>(active.Values).ToArray();

        public void Notify(int id, Notification notification)
        {
            active[id] = notification;
            Phone.Say($"notify {id} {notification.Title}: {notification.Text}");
        }

        public void Cancel(int id)
        {
            if (active.Remove(id)) Phone.Say($"notification {id} removed");
        }

        public void CancelAll()
        {
            active.Clear();
            Phone.Say("notifications cleared");
        }
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string ClipboardService = "clipboard";
        public const string AlarmService = "alarm";
        public Context ApplicationContext => Android.App.Application.Context;
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public Android.Content.Res.AssetManager Assets { get; } = new Android.Content.Res.AssetManager();
        /// <summary>
        /// Only the clipboard and alarm names give a service here; any other name gives null,
        /// unlike Android, which returns the named system service.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) => name == ClipboardService ? new ClipboardManager() : name == AlarmService ? new Android.App.AlarmManager() : null;
        public void StartActivity(Intent intent) => Phone.Say((intent.Action == Intent.ActionDial ? "dial " : "open ") + intent.Data + (intent.Type == null ? "" : " (" + intent.Type + ")"));
    }

    [Flags]
    public enum ActivityFlags { ClearTop = 67108864, NewDocument = 524288, NewTask = 268435456, GrantReadUriPermission = 1 }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();
        public Intent() { }
        public Intent(string action) => Action = action;
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) => Component = type;
        public string Action { get; }
        public Type Component { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
        /// <summary>
        /// Reading an extra stored with the other type throws InvalidCastException here, while
        /// Android returns null or the default.
        /// </summary>
        public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? (string)value : null;
        public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var value) ? (int)value : defaultValue;
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ContentValues
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void Put(string key, object value) => values[key] = value;
    }

    public class ContentResolver
    {
        static readonly Dictionary<string, List<ContentValues>> tables = new Dictionary<string, List<ContentValues>>();
        public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values)
        {
            // Rows stay in memory and the returned URI numbers them from 1 per table, whereas
            // Android passes them to the content provider, which chooses the returned URI.
            if (!tables.TryGetValue(url.ToString(), out var rows)) tables[url.ToString()] = rows = new List<ContentValues>();
            rows.Add(values);
            return Android.Net.Uri.Parse(url + "/" + rows.Count);
        }
    }

    public class ClipData
    {
        public string Text { get; private set; }
        public static ClipData NewPlainText(string label, string text) => new ClipData { Text = text };
    }

    public class ClipboardManager : Java.Lang.Object
    {
        static ClipData clip;
        public ClipData PrimaryClip { get => clip; set { clip = value; Phone.Say("copy " + value.Text); } }
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        void Apply();
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
}

namespace Android.Content.Res
{
    public class AssetManager { }
}

namespace Android.Preferences
{
    using Android.Content;

    public static class PreferenceManager
    {
        /// <summary>
        /// Each call makes a new object that reads the file, whereas Android hands back one shared
        /// instance per preferences file.
        /// </summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => new FilePreferences();

        class FilePreferences : ISharedPreferences, ISharedPreferencesEditor
        {
            static string FileName => Path.Combine(Phone.Dir, "shared_prefs.json");
            readonly Dictionary<string, string> values = File.Exists(FileName) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FileName)) : new Dictionary<string, string>();
            public string GetString(string key, string defValue) => values.TryGetValue(key, out var value) ? value : defValue;
            /// <summary>
            /// The editor is the preferences object itself, so PutString and Remove show in
            /// GetString before Apply, unlike Android's editor, which holds changes until apply or
            /// commit.
            /// </summary>
            public ISharedPreferencesEditor Edit() => this;
            public ISharedPreferencesEditor PutString(string key, string value) { values[key] = value; return this; }
            public ISharedPreferencesEditor Remove(string key) { values.Remove(key); return this; }
            public void Apply() => File.WriteAllText(FileName, JsonSerializer.Serialize(values));
        }
    }
}

namespace Android.Provider
{
    using Android.Content;

    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";
            public static string GetString(ContentResolver resolver, string name)
            {
                var file = Path.Combine(Phone.Dir, name);
                // Any name gets a random 16-character value created once and kept in a file,
                // whereas Android returns the stored setting and null for unknown names.
                if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                return File.ReadAllText(file);
            }
        }
    }

    public enum CalendarReminderMethod { Alert = 1 }

    public static class CalendarContract
    {
        public static class Events
        {
            public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.calendar/events");
            public static class InterfaceConsts
            {
                public const string CalendarId = "calendar_id", Title = "title", Description = "description", Dtstart = "dtstart", Dtend = "dtend",
                    EventTimezone = "eventTimezone", EventEndTimezone = "eventEndTimezone";
            }
        }

        public static class Reminders
        {
            public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://com.android.calendar/reminders");
            public static class InterfaceConsts
            {
                public const string Minutes = "minutes", EventId = "event_id", Method = "method";
            }
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;
        Uri(string text) => this.text = text;
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath).AbsoluteUri);
        public string LastPathSegment => text.Substring(text.LastIndexOf('/') + 1);
        public override string ToString() => text;
    }
}

namespace Android.OS
{
    public class Bundle { }

    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
        /// <summary>
        /// Creates the directory, which Android's call does not do.
        /// </summary>
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Directory.CreateDirectory(Path.Combine(Phone.Dir, "storage", type)).FullName);
    }
}

namespace Android.Graphics
{
    public class Bitmap
    {
        public enum CompressFormat { Jpeg }
        internal SKBitmap Pixels;
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap { Pixels = src.Pixels.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default) };
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var data = SKImage.FromBitmap(Pixels).Encode(SKEncodedImageFormat.Jpeg, quality)) data.SaveTo(stream);
            return true;
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var pixels = SKBitmap.Decode(data.AsSpan(offset, length));
            return pixels == null ? null : new Bitmap { Pixels = pixels };
        }
    }

    public class Typeface
    {
        /// <summary>
        /// Ignores the asset path and loads no font, where Android builds the typeface from that
        /// asset.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface();
    }

    public readonly struct Color
    {
        public Color(int argb) => Argb = argb;
        public int Argb { get; }
    }
}

namespace Android.Views
{
    public class View : Java.Lang.Object { }

    public class ViewGroup : View
    {
        public class LayoutParams
        {
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; }
            public int Height { get; }
        }
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Android.Content.Context context) { }
        public Android.Views.ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Android.Graphics.Typeface Typeface { get; set; }
        public Android.Text.Util.MatchOptions AutoLinkMask { get; set; }
        public string Text { get; set; }
        public Android.Graphics.Color TextColor { get; private set; }
        public float TextSize { get; private set; }
        public void SetTextColor(Android.Graphics.Color color) => TextColor = color;
        /// <summary>
        /// The unit is ignored and the size stored as given, while Android converts it by the unit.
        /// </summary>
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size) => TextSize = size;
    }

    public enum ToastLength { Short, Long }

    public class Toast
    {
        string text;
        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast { text = text };
        public void Show() => Phone.Say("toast " + text);
    }
}

namespace Android.Text.Util
{
    public enum MatchOptions { All = 15 }
}

namespace Android.Util
{
    public enum ComplexUnitType { Dip = 1 }

    public static class Log
    {
        /// <summary>
        /// Returns 0, whereas Android returns the number of bytes written.
        /// </summary>
        public static int Error(string tag, string msg) { Console.Error.WriteLine($"E/{tag}: {msg}"); return 0; }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Java.Lang
{
    public class Object { }
}

namespace Java.IO
{
    public class File
    {
        public File(string path) => AbsolutePath = Path.GetFullPath(path);
        public string AbsolutePath { get; }
        /// <summary>
        /// Changes read permission for owner, group and others, while Android's one-argument
        /// setReadable affects only the owner; failure throws instead of returning false.
        /// </summary>
        public bool SetReadable(bool readable)
        {
            const UnixFileMode read = UnixFileMode.UserRead | UnixFileMode.GroupRead | UnixFileMode.OtherRead;
            var mode = System.IO.File.GetUnixFileMode(AbsolutePath);
            System.IO.File.SetUnixFileMode(AbsolutePath, readable ? mode | read : mode & ~read);
            return true;
        }
    }
}

namespace Java.Util
{
    public enum CalendarField { Year = 1, Month = 2, DayOfMonth = 5, HourOfDay = 11, Minute = 12 }

    public class TimeZone
    {
        internal TimeZoneInfo Info { get; private set; }
        public static TimeZone Default => new TimeZone { Info = TimeZoneInfo.Local };
    }

    public class Calendar
    {
        readonly Dictionary<CalendarField, int> fields = new Dictionary<CalendarField, int>();
        DateTime now;
        TimeZoneInfo zone;

        public static Calendar GetInstance(TimeZone zone)
        {
            var c = new Calendar { zone = zone.Info, now = TimeZoneInfo.ConvertTime(DateTime.UtcNow, zone.Info) };
            c.fields[CalendarField.Year] = c.now.Year;
            c.fields[CalendarField.Month] = c.now.Month - 1;
            c.fields[CalendarField.DayOfMonth] = c.now.Day;
            c.fields[CalendarField.HourOfDay] = c.now.Hour;
            c.fields[CalendarField.Minute] = c.now.Minute;
            return c;
        }

        public void Set(CalendarField field, int value) => fields[field] = value;

        public long TimeInMillis
        {
            get
            {
                var local = new DateTime(fields[CalendarField.Year], 1, 1).AddMonths(fields[CalendarField.Month]).AddDays(fields[CalendarField.DayOfMonth] - 1)
                    .AddHours(fields[CalendarField.HourOfDay]).AddMinutes(fields[CalendarField.Minute]).AddSeconds(now.Second).AddMilliseconds(now.Millisecond);
                return new DateTimeOffset(local, zone.GetUtcOffset(local)).ToUnixTimeMilliseconds();
            }
        }
    }
}
