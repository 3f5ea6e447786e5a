/*
 * Resizes encoded image bytes for shared code. It decodes them to a Bitmap, scales that to the
 * exact requested size and re-encodes it as JPEG at quality 60.
 */
using Android.Content;
using Android.App;

using Android.Graphics;
using System.IO;
using CytaRex.Droid.controllers;

[assembly: Xamarin.Forms.Dependency(typeof(ImageResizerInterface))]
namespace CytaRex.Droid.controllers
{
    class ImageResizerInterface : IImageResizerInterface
    {
        Context context;

        public ImageResizerInterface(Activity context)
        {
            this.context = context;
        }
        public byte[] ResizeImage(byte[] imageData, float width, float height)
        {
            // Create an in-memory representation of the image as a Bitmap object
            Bitmap originalImage = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length);
            // Fractions are truncated (120.9 becomes 120) and aspect ratio is not kept; false
            // turns off bilinear filtering.
            Bitmap resizedImage = Bitmap.CreateScaledBitmap(originalImage, (int)width, (int)height, false);
            using (MemoryStream ms = new MemoryStream())
            {
                resizedImage.Compress(Bitmap.CompressFormat.Jpeg, 60, ms);
                return ms.ToArray();
            }
        }
    }
}
