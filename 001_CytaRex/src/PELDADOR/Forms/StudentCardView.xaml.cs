/*
 * Shows a student card page bound to a StudentInfoViewModel: it decodes the view model's base64
 * photo into msgImage1, turns the view model's alerts into dialogs, and adds a CODE_128 barcode of
 * the university number to barCodeStack. The view model and the XAML controls are created in
 * commonInit, and generateBarCode then reads both.
 */
using CytaRex;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace PELDADOR.Forms
{
    public partial class StudentCardView : ContentPage
    {
        StudentInfoViewModel viewModel;
        ZXingBarcodeImageView barcode;
        public StudentCardView()
        {


            // The order matters: commonInit creates viewModel and calls InitializeComponent, and
            // generateBarCode needs viewModel.universityNo and barCodeStack from those steps.
            commonInit();
            generateBarCode();

        }

         

        private void commonInit()
        {
            viewModel = new StudentInfoViewModel();
            InitializeComponent();

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("StudentCard-View");
            BindingContext = viewModel;
            // With a null or empty string no photo is set. A string that is not valid base64 makes
            // FromBase64String throw, and nothing here catches it.
            if (viewModel.imageStr != null && viewModel.imageStr.Length > 0)
            {
                byte[] ImageFotoBase64 = System.Convert.FromBase64String(viewModel.imageStr);
                // The factory opens a new MemoryStream over the same decoded bytes each time the
                // image source asks for a stream.
                msgImage1.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(ImageFotoBase64));
            }
            viewModel.fireAlert += (title, text) =>
            {
                // The returned task is not awaited, so the alert is shown without blocking the
                // handler.
                DisplayAlert(title, text, CytaRex.Localization.Messages1.Accept);
            };
        }

        private void generateBarCode()
        {
            barcode = new ZXingBarcodeImageView
            {
                AutomationId = "zxingBarcodeImageView",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            barcode.BarcodeFormat = ZXing.BarcodeFormat.CODE_128;
            // This sets the pixel size of the rendered bitmap, 500 by 50. The view itself
            // stretches to fill the stack.
            barcode.BarcodeOptions.Width = 500;
            barcode.BarcodeOptions.Height = 50;
            barcode.BarcodeValue = viewModel.universityNo;
            barcode.HorizontalOptions = LayoutOptions.FillAndExpand;
            barCodeStack.Children.Add(barcode);
        }
    }
}
