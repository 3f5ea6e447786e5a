/*
 * Launcher activity that initializes Xamarin.Forms before LoadApplication needs it, registers an
 * AzureListener with Azure Notification Hubs and starts the shared app with platform helper
 * objects and the launching intent's PushNotifParameter extra.
 */
using Android.App;
using Android.OS;
using CytaRex.Droid.controllers;
using WindowsAzure.Messaging.NotificationHubs;

namespace CytaRex.Droid
{
    [Activity(Label = "CytaRex", MainLauncher = true)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        public const string CHANNEL_ID = "CytaRex";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            NotificationHub.SetListener(new AzureListener());
            // GetStringExtra gives null when the activity was started without that extra.
            LoadApplication(new XamarinApplication(new DefaultsInterface(this), new CallInterface(this), new ImageResizerInterface(this), Intent.GetStringExtra("PushNotifParameter")));
        }
    }
}
