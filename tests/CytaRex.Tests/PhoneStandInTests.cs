/*
 * Checks two platform pieces the app relies on. A theme value written through Settings must be
 * read back by a second, freshly loaded copy of the preferences assembly. The Code 128 barcode
 * view must render at the requested size and reject text that the symbology cannot hold.
 */
using System;
using System.Runtime.Loader;
using CytaRex.Helpers;
using Xunit;
using ZXing;
using ZXing.Net.Mobile.Forms;

namespace CytaRex.Tests
{
    [Collection("phone")]
    public class PhoneStandInTests
    {
        [Fact]
        public void SettingSurvivesARestartOfThePhoneStore()
        {
            var saved = Settings.Theme;
            try
            {
                // Sets a value that differs from the saved one (2 becomes 1, anything else becomes
                // 2), so the assertion cannot pass on a value that was already stored.
                Settings.Theme = saved == 2 ? 1 : 2;
                // A separate collectible load context yields an independent Preferences type, so
                // the read below cannot come from the first copy's in-memory state.
                var restarted = new AssemblyLoadContext("restart", true).LoadFromAssemblyPath(typeof(Xamarin.Essentials.Preferences).Assembly.Location);
                var get = restarted.GetType("Xamarin.Essentials.Preferences").GetMethod("Get", new[] { typeof(string), typeof(int) });

                Assert.Equal(Settings.Theme, get.Invoke(null, new object[] { "Theme", 0 }));
            }
            finally
            {
                // Restores the theme even when the assertion fails, so later tests see the
                // original setting.
                Settings.Theme = saved;
            }
        }

        [Fact]
        public void StudentCardBarcodeEncodesAndRejectsWhatCode128CannotHold()
        {
            var barcode = new ZXingBarcodeImageView { BarcodeFormat = BarcodeFormat.CODE_128 };
            barcode.BarcodeOptions.Width = 500;
            barcode.BarcodeOptions.Height = 50;
            barcode.BarcodeValue = "4412-1020";

            Assert.Equal(500, barcode.Matrix.Width);
            Assert.Equal(50, barcode.Matrix.Height);
            Assert.Throws<ArgumentException>(() => barcode.BarcodeValue = "طالب");
        }
    }
}
