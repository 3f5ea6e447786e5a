/*
 * Keeps simple key–value settings in the app's default shared preferences, exposed to shared code
 * through the dependency service. Every value is stored and returned as a string.
 */
using Android.App;
using Android.Content;
using Android.Preferences;
using CytaRex.Droid.controllers;
using CytaRex.Interfaces;
using System;
using System.Collections.Generic;
using System.Text;
using Xamarin.Forms;

[assembly: Dependency(typeof(DefaultsInterface))]
namespace CytaRex.Droid.controllers
{
    class DefaultsInterface :IDefaultsInterface
    {
        Context context;

        public DefaultsInterface(Activity activity)
        {
            context = activity.ApplicationContext;
        }

        public object GetValueForKey(string key)
        {
            // A missing key returns an empty string, not null.
            String value =PreferenceManager.GetDefaultSharedPreferences(context).GetString(key, "");
            return value;
        }

        public void SetValueForKey(object value, string key)
        {



            ISharedPreferencesEditor editor= PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            // Values are stored via ToString, so an int 5 reads back as the string "5". Apply
            // writes to disk asynchronously while updating the in-memory copy at once.
            editor.PutString(key, value.ToString()).Apply();
        }

        public void removeValueForKey(string key)
        {


            ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(context).Edit();
            
            editor.Remove(key).Apply();
        }
    }
}
