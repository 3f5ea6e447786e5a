// Stand-in for XLabs.Forms.Controls.ExtendedLabel (XLabs.Forms, not served): a Label with XLabs' font and shadow settings.
using Xamarin.Forms;

namespace XLabs.Forms.Controls
{
    /// <summary>
    /// Unlike XLabs' ExtendedLabel, this stub has no underline, strikethrough or shadow-colour
    /// properties.
    /// </summary>
    public class ExtendedLabel : Label
    {
        public static readonly BindableProperty FontNameProperty = BindableProperty.Create(nameof(FontName), typeof(string), typeof(ExtendedLabel));
        public static readonly BindableProperty FontNameIOSProperty = BindableProperty.Create(nameof(FontNameIOS), typeof(string), typeof(ExtendedLabel));
        public static readonly BindableProperty IsDropShadowProperty = BindableProperty.Create(nameof(IsDropShadow), typeof(bool), typeof(ExtendedLabel), false);

        public string FontName
        {
            get => (string)GetValue(FontNameProperty);
            set => SetValue(FontNameProperty, value);
        }

        public string FontNameIOS
        {
            get => (string)GetValue(FontNameIOSProperty);
            set => SetValue(FontNameIOSProperty, value);
        }

        public bool IsDropShadow
        {
            get => (bool)GetValue(IsDropShadowProperty);
            set => SetValue(IsDropShadowProperty, value);
        }
    }
}
