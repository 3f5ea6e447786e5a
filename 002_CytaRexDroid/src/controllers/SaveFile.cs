/*
 * Saves a byte array as a file and then opens it in another app. SaveFiles checks the
 * write-external-storage permission first. Without it, SaveFiles only requests the permission and
 * returns without writing, so the caller has to call it again once the permission is granted. With
 * it, the bytes go to the app's personal folder, and OpenFileAsync copies them into the public
 * Downloads folder. OpenFileAsync then picks a MIME type from the file extension and starts a view
 * intent, showing a toast when no app can open the file.
 */
using System;
using System.IO;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Environment = System.Environment;
using CytaRex.Droid.controllers;
using CytaRex.Interfaces;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(SaveFile))]
namespace CytaRex.Droid.controllers
{
    class SaveFile : ISaveFile
    {
        public async Task SaveFiles(string filename, byte[] bytes)
        {

            var documentsFilePath = Path.Combine(System.Environment.GetFolderPath(
            System.Environment.SpecialFolder.Personal), filename);

            // The permission is checked against the current Forms context; the request result is
            // not awaited here.
            if (ContextCompat.CheckSelfPermission(Xamarin.Forms.Forms.Context, Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
            {
                GetStoragePermisson();
            }

            else
            {

                // The personal-folder copy is written first and then read back by OpenFileAsync.
                File.WriteAllBytes(documentsFilePath, bytes);
                await OpenFileAsync(documentsFilePath, filename);
            }
        }
        public async Task OpenFileAsync(string filePath, string filename)
        {
           
            var data = File.ReadAllBytes(filePath);

            string contentType;


            switch (System.IO.Path.GetExtension(filePath).ToLower())
            {

                case ".doc":
                case ".docx":
                    contentType = "application/msword";
                    break;
                case ".pdf":
                    contentType = "application/pdf";
                    break;
                case ".xls":
                case ".xlsx":
                    contentType = "application/vnd.ms-excel";
                    break;
                case ".jpg":
                case ".jpeg":
                case ".png":
                    contentType = "image/jpeg";
                    break;
                default:
                    contentType = "*/*";
                    break;

            }

            // Writing to public Downloads replaces any existing file of the same name there.
            string pathToNewFile = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath + "/" + filename;
            
            File.WriteAllBytes(pathToNewFile, data);



            Java.IO.File file = new Java.IO.File(pathToNewFile);
            file.SetReadable(true);




            Android.Net.Uri path = Android.Net.Uri.FromFile(file);


            Intent intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(path, contentType);
            intent.SetFlags(ActivityFlags.NewDocument | ActivityFlags.NewTask);
            intent.SetFlags(ActivityFlags.GrantReadUriPermission);
            //Send this to the default  app installed for the specifid MIME type.
            try
            {

                // Starting the activity fails when no installed app handles the MIME type; the
                // catch logs the message and shows a toast.
                Xamarin.Forms.Forms.Context.StartActivity(intent);


            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message ?? "");
                Android.Widget.Toast.MakeText(Android.App.Application.Context, "لايوجد تطبيق متاح لعرض الملف", Android.Widget.ToastLength.Short).Show();
            }
        }

        public void GetStoragePermisson()
        {
        var  mainActivity = Xamarin.Forms.Forms.Context as CytaRex.Droid.MainActivity;
            try

            { 
                // Request code 1 identifies this request when the result reaches the activity's
                // permission callback.
                ActivityCompat.RequestPermissions(mainActivity, new string[] { Android.Manifest.Permission.WriteExternalStorage }, 1);
            }
            catch (Exception ez)
            {
                System.Console.WriteLine(ez.Message ?? "");
                Android.Widget.Toast.MakeText(Android.App.Application.Context, "يجب إعطاء صلاحية لحفظ الملف على جهازك", Android.Widget.ToastLength.Short).Show();
            }
        }
    }
}
