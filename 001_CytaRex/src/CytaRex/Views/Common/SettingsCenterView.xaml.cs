/*
 * Settings page that logs an analytics view event when built and, on a tap, pushes the
 * notification, theme or support page for the tapped element, sending any exception to
 * ExceptionHandler.ExcCatch.
 */
using CytaRex.Localization.Common;
using CytaRex.Services.Common;
using CytaRex.Views.Public;
using System;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsCenterView : ContentPage
    {
        public SettingsCenterView()
        {
            try
            {
                // The event is sent before InitializeComponent, so it is recorded even if loading
                // the XAML throws.
                Analytics.TrackEvent("SettingsCenterView-View");
                InitializeComponent();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Senders are matched by reference to the named XAML elements, and any other
                // sender does nothing.
                if (sender == notificationsAndSound)
                    await Navigation.PushAsync(new NotificationSettingsView());

                else if (sender == theme)
                    await Shell.Current.Navigation.PushAsync(new ThemesView());

                else if (sender == help)
                    await Shell.Current.Navigation.PushAsync(new SupportView());
            }
            catch (Exception ex)
            {
                // Because the handler is async void, this catch is what stops failed navigation
                // from escaping.
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
