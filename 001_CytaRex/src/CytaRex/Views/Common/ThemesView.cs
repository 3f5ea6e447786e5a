/*
 * Page with one radio button per theme; the checked button mirrors the stored "SelectedTheme"
 * preference, and checking a button applies its theme through ThemesHelper.
 */
using CytaRex.Enums;
using CytaRex.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CytaRex.Views.Common
{
    public class ThemesView : ContentPage
    {
        readonly RadioButton lightRadio = new RadioButton { Content = Themes.Light.ToString() };
        readonly RadioButton darkRadio = new RadioButton { Content = Themes.Dark.ToString() };

        public ThemesView()
        {
            SetDynamicResource(BackgroundColorProperty, "PageBackgroundColor");
            // A missing preference counts as Light, and any other stored value checks Dark. Both
            // are set before the handlers are attached, so building the page applies no theme.
            lightRadio.IsChecked = Preferences.Get("SelectedTheme", (int)Themes.Light) == (int)Themes.Light;
            darkRadio.IsChecked = !lightRadio.IsChecked;
            // Only the newly checked button acts; the uncheck event of the other is ignored.
            lightRadio.CheckedChanged += (sender, e) => { if (e.Value) ThemesHelper.ChangeTheme(Themes.Light); };
            darkRadio.CheckedChanged += (sender, e) => { if (e.Value) ThemesHelper.ChangeTheme(Themes.Dark); };
            Content = new StackLayout { Padding = 20, Children = { lightRadio, darkRadio } };
        }

        public void RadioButtonReset()
        {
            lightRadio.IsChecked = false;
            darkRadio.IsChecked = false;
        }
    }
}
