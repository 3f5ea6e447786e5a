/*
 * Supplies the device id for IGetDeviceInfo by reading Settings.Secure.AndroidId through the
 * application context's content resolver.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using CytaRex.Interfaces;

namespace CytaRex.Droid
{
    class GetInfoImplement : IGetDeviceInfo
    {
        /// <summary>
        /// Because the implementation is explicit, GetDeviceID can only be called through an
        /// IGetDeviceInfo reference.
        /// </summary>
        string IGetDeviceInfo.GetDeviceID()
        {
            Context appContext = Application.Context;
            string androidID = Settings.Secure.GetString(appContext.ContentResolver, Settings.Secure.AndroidId);
            return androidID;
        }
    }
}
