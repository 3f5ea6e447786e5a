/*
 * Typed accessors for values persisted with Xamarin.Essentials Preferences; each property uses its
 * own name as the key and returns its default, 0, false or -1, until a value is set.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
namespace CytaRex.Helpers
{
    public static class Settings
    {
        /// <summary>
        /// The default 0 makes ThemesHelper.SetTheme follow the system theme until a theme is
        /// stored.
        /// </summary>
        private const int theme = 0;
        public static int Theme
        {
            get => Preferences.Get("Theme", theme);
            set => Preferences.Set("Theme", value);
        }

        public static int Usage
        {
            get => Preferences.Get("Usage", 0);
            set => Preferences.Set("Usage", value);
        }

        public static int RR
        {
            get => Preferences.Get("RR", 0);
            set => Preferences.Set("RR", value);
        }


        public static bool ScheduleSwitchNot
        {
            get => Preferences.Get("ScheduleSwitchNot", false);
            set => Preferences.Set("ScheduleSwitchNot", value);
        }


        public static int PSelecteSwitchNotVal
        {
            get => Preferences.Get("PSelecteSwitchNotVal",-1);
            set => Preferences.Set("PSelecteSwitchNotVal", value);
        }


    }
}
