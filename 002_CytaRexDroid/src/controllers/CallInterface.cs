/*
 * Opens the phone dialer prefilled with a number for shared code through the Xamarin.Forms
 * dependency service. The number is appended to a "tel:" URI and sent with ActionDial, which shows
 * the dialer without placing the call.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net; 
using CytaRex.Interfaces;
using CytaRex.Droid.controllers;


[assembly: Xamarin.Forms.Dependency(typeof(CallInterface))]
namespace CytaRex.Droid.controllers
{
     class CallInterface : ICallInterface
    {
         
                private Context context;

                public CallInterface(Activity context)
                {
                    this.context = context;
                }
                public void callNumber(String phoneNumber)
                {
                    Android.Net.Uri uri = Android.Net.Uri.Parse("tel:" + phoneNumber);
                    Intent intent = new Intent(Intent.ActionDial, uri);
                    context.StartActivity(intent);


                }
           
        }
    }
