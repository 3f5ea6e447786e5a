// Stand-in for ZXing.Net.Mobile.Forms (not served): encodes BarcodeValue with the served ZXing.Net into Matrix; the image is not drawn.
using Xamarin.Forms;
using ZXing.Common;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingBarcodeImageView : Image
    {
        public static readonly BindableProperty BarcodeFormatProperty = BindableProperty.Create(nameof(BarcodeFormat), typeof(BarcodeFormat), typeof(ZXingBarcodeImageView), BarcodeFormat.QR_CODE,
            propertyChanged: (view, oldValue, newValue) => ((ZXingBarcodeImageView)view).Encode());
        public static readonly BindableProperty BarcodeOptionsProperty = BindableProperty.Create(nameof(BarcodeOptions), typeof(EncodingOptions), typeof(ZXingBarcodeImageView), defaultValueCreator: view => new EncodingOptions(),
            propertyChanged: (view, oldValue, newValue) => ((ZXingBarcodeImageView)view).Encode());
        public static readonly BindableProperty BarcodeValueProperty = BindableProperty.Create(nameof(BarcodeValue), typeof(string), typeof(ZXingBarcodeImageView),
            propertyChanged: (view, oldValue, newValue) => ((ZXingBarcodeImageView)view).Encode());

        public BarcodeFormat BarcodeFormat
        {
            get => (BarcodeFormat)GetValue(BarcodeFormatProperty);
            set => SetValue(BarcodeFormatProperty, value);
        }

        public EncodingOptions BarcodeOptions
        {
            get => (EncodingOptions)GetValue(BarcodeOptionsProperty);
            set => SetValue(BarcodeOptionsProperty, value);
        }

        public string BarcodeValue
        {
            get => (string)GetValue(BarcodeValueProperty);
            set => SetValue(BarcodeValueProperty, value);
        }

        public BitMatrix Matrix { get; private set; }

        /// <summary>
        /// Encodes in the property-changed callback each time a value is present; the library
        /// leaves encoding to its platform renderer, which draws the result.
        /// </summary>
        void Encode()
        {
            if (BarcodeValue == null)
                return;
            var options = BarcodeOptions;
            Matrix = new MultiFormatWriter().encode(BarcodeValue, BarcodeFormat, options.Width, options.Height, options.Hints);
        }
    }
}
