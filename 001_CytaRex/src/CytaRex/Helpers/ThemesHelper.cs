/*
 * Swaps the app-wide resource dictionaries between the Light and Dark themes by clearing the
 * merged dictionaries and adding one. SetTheme applies the stored Settings.Theme choice, where 0
 * defers to the device's requested theme through LoadTheme and CurrentTheme. ChangeTheme records
 * its choice under the SelectedTheme key, which Settings.Theme does not read.
 */
using CytaRex.Enums;
using CytaRex.Resources.Theme;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
namespace CytaRex.Helpers
{
    public class ThemesHelper
    {
        public static void SetTheme()
        {
            ICollection<ResourceDictionary> mergedDictionaries =
        Application.Current.Resources.MergedDictionaries;
            if (mergedDictionaries != null)
            {
                mergedDictionaries.Clear();
            }

            // Values other than 0, 1 and 2 leave the dictionaries empty after the clear above.
            switch (CytaRex.Helpers.Settings.Theme)
            {
                case 0: // Default
                    LoadTheme();
                    break;
                case 1: // Light
                    mergedDictionaries.Add(new Light());
                    break;
                case 2: // Dark
                    mergedDictionaries.Add(new Dark());
                    break;
            }
        }
        public static void ChangeTheme(Themes theme)
        {
            ICollection<ResourceDictionary> mergedDictionaries =
             Application.Current.Resources.MergedDictionaries;
            if (mergedDictionaries != null)
            {
                mergedDictionaries.Clear();
                // Written before the switch, so the stored value is the requested theme even when
                // the default case falls back to Light.
                Preferences.Set("SelectedTheme", (int)theme);
                switch (theme)
                {
                    case Themes.Light:
                        mergedDictionaries.Add(new Light());
                        break;
                    case Themes.Dark:
                        mergedDictionaries.Add(new Dark());
                        break;
                    default:
                        mergedDictionaries.Add(new Light());
                        break;
                }
            }

        }

        public static void LoadTheme()
        {
            ThemesHelper.ChangeTheme(CurrentTheme());
        }
        public static Themes CurrentTheme()
        {
            // Any other requested theme, including Unspecified, maps to Light.
            return AppInfo.RequestedTheme == AppTheme.Dark ? Themes.Dark : Themes.Light;
        }
    }
}
