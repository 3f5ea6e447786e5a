/*
 * Shows a student card page. The constructor loads the XAML layout. CommonInit then creates a
 * StudentInfoViewModel, binds it, decodes its base64 photo and routes its alerts to dialogs.
 * Finally generateBarCode renders a CODE_128 barcode from the same view model. Each stage catches
 * its own exceptions and hands them to ExceptionHandler.ExcCatch.
 */
#pragma warning disable

namespace CytaRex.Views.Academic.Student
{
    using System;
    using System.Runtime.CompilerServices;
    using Xamarin.Forms;
    
    
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class StudentCardView : BaseView
    {
        private CytaRex.ViewModels.Academic.Student.StudentInfoViewModel viewModel;
        private ZXing.Net.Mobile.Forms.ZXingBarcodeImageView barcode;
        
        private void CommonInit()
        {
            try
            {
                viewModel = new ViewModels.Academic.Student.StudentInfoViewModel();
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("StudentCard-View");
                this.BindingContext = viewModel;
                if (viewModel.imageStr != null && viewModel.imageStr.Length > 0)
                {
                    // An invalid base64 string throws here, so the catch below also skips the
                    // fireAlert subscription.
                    var ImageFotoBase64 = Convert.FromBase64String(viewModel.imageStr);
                    // The factory makes a new stream over the same bytes on each call, so the
                    // image can be loaded again.
                    msgImage1.Source = ImageSource.FromStream(() => { return new System.IO.MemoryStream(ImageFotoBase64); });
                }
                viewModel.fireAlert += (string title, string text) =>
                {
                    DisplayAlert(title, text, Localization.Messages.Accept);
                };
            }
            catch (Exception ex)
            {

                Services.Common.ExceptionHandler.ExcCatch(ex);
            }
        }
        public StudentCardView()
        {
            try
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("StudentCardView-View");
                // This must come before CommonInit and generateBarCode, which use the named
                // elements msgImage1 and barCodeStack.
                InitializeComponent();

               
                CommonInit();
                // This runs after CommonInit because it reads viewModel. If constructing the view
                // model threw, viewModel is null and the resulting exception is caught inside
                // generateBarCode.
                generateBarCode();

            }
            catch (Exception ex)
            {
                Services.Common.ExceptionHandler.ExcCatch(ex);
            }
        }

        private void generateBarCode()
        {
            try
            {
                barcode = new ZXing.Net.Mobile.Forms.ZXingBarcodeImageView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    AutomationId = "zxingBarcodeImageView",
                };
                barcode.BarcodeFormat = ZXing.BarcodeFormat.CODE_128;
                barcode.BarcodeOptions.Width = 500;
                barcode.BarcodeOptions.Height = 50;
                // For example, universityNo 12 and studentIdentity 345 give "12-345". A null part
                // becomes an empty string.
                barcode.BarcodeValue = viewModel.universityNo+"-"+viewModel.studentIdentity;
                barcode.HorizontalOptions = LayoutOptions.FillAndExpand;
                barCodeStack.Children.Add(barcode);
            }
            catch (Exception ex)
            {
                Services.Common.ExceptionHandler.ExcCatch(ex);
            }

        }
    }
}
