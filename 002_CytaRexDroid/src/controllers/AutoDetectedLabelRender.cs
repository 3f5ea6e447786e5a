/*
 * Replaces the Android view for the shared AutoDetectedLabel with a plain TextView that turns
 * detected links such as web addresses, e-mail addresses and phone numbers into tappable spans,
 * copying the label's colour, text and size and applying a bundled Kufi font.
 */
using Android.Content;
using Android.Widget;
using Android.Graphics;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using CytaRex.Droid.controllers;
using CytaRex.CustomViews;

[assembly: ExportRenderer(typeof(AutoDetectedLabel), typeof(AutoDetectedLabelRender))]
namespace CytaRex.Droid.controllers
{
    class AutoDetectedLabelRender : LabelRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            var headerLabel = (AutoDetectedLabel)Element;

            if (headerLabel != null)
            {
                var autoLinkTextView = new TextView(Xamarin.Forms.Forms.Context);
                autoLinkTextView.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(Android.Views.ViewGroup.LayoutParams.WrapContent, Android.Views.ViewGroup.LayoutParams.WrapContent);

                autoLinkTextView.SetTextColor(headerLabel.TextColor.ToAndroid());
                // The font file is read from the app's assets on every element change, so the path
                // must match an asset shipped in the Android project.
                var font = Typeface.CreateFromAsset(Xamarin.Forms.Forms.Context.Assets, "fonts/DroidKufi-Regular.ttf");
                autoLinkTextView.Typeface = font;
                autoLinkTextView.AutoLinkMask = Android.Text.Util.MatchOptions.All;
                autoLinkTextView.Text = headerLabel.Text;
                // Size is set in dip units, so a FontSize of 14 becomes 14 density-independent
                // pixels.
                autoLinkTextView.SetTextSize(Android.Util.ComplexUnitType.Dip, (float)headerLabel.FontSize);


                SetNativeControl(autoLinkTextView);
            }
        }
    }
}
