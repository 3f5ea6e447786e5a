/*
 * Copies text to the Android clipboard as plain text and then shows a short toast, exposed to
 * shared code through the dependency service.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CytaRex.Droid.controllers;
using CytaRex.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(CopyClipBoard))]
namespace CytaRex.Droid.controllers
{
    class CopyClipBoard : ICopyClipBoard
    {
        private Context context;
        public CopyClipBoard(Activity context)
        {
            this.context = context;
        }

        public CopyClipBoard()
        {

        }

        public void CopyToClipboard(string text)
        {

            // The global Forms.Context is used here rather than the context field, so this works
            // whichever constructor created the object.
            var clipboardManager = (ClipboardManager)Xamarin.Forms.Forms.Context.GetSystemService(Context.ClipboardService);
            // The label is only a description attached to the clip; the copied text is the text
            // argument.
            var clipboardData = ClipData.NewPlainText("xxx_title", text);
            clipboardManager.PrimaryClip = clipboardData;
            Toast.MakeText(Xamarin.Forms.Forms.Context, "تم نسخ الرسالة", ToastLength.Short).Show();
        }
    }
}
