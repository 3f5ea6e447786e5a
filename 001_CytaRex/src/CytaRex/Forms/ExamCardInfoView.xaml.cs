/*
 * Shows an exam card page: the constructor binds a view model, asks it to load data for the exam's
 * CRN and exam code, and on DataIsFilled builds a QR code from the first loaded record and adds it
 * to QRCodeStack.
 */
using CytaRex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace CytaRex.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamCardInfoView : ContentPage
    {
        private ExamCardInfoViewModel ExamCodeVM = new ExamCardInfoViewModel();
        private ZXingBarcodeImageView QRcode;

        public ExamCardInfoView(PELDADOR.Models.FinalExamSchedual ExamInfo)
		{
			InitializeComponent ();
			BindingContext = ExamCodeVM;
            ExamCodeVM.GetExamCode(ExamInfo.CRN, ExamInfo.EXAM_CODE);
            ExamCodeVM.DataIsFilled += () => generateQRCode();
		}

        private void generateQRCode()
        {
            QRcode = new ZXingBarcodeImageView
            {
                AutomationId = "zxingBarcodeImageView",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            QRcode.BarcodeFormat = ZXing.BarcodeFormat.QR_CODE;
            QRcode.BarcodeOptions.Width = 300;
            QRcode.BarcodeOptions.Height = 300;
            // Reads element 0, so ExamCardInfoV must hold at least one record whenever
            // DataIsFilled fires.
            QRcode.BarcodeValue = ExamCodeVM.ExamCardInfoV[0].QR_INFO;
            QRcode.HorizontalOptions = LayoutOptions.FillAndExpand;
            // Each firing appends another image, and earlier ones stay in the stack.
            QRCodeStack.Children.Add(QRcode);
        }
    }
}
