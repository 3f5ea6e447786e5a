/*
 * Shows one message's details through a MessageDetailsViewModel built from the message type and
 * ID, and keeps the reply editor within 256 characters. Going over the limit disables sending and
 * turns the count red until the text is back within it. On iOS the editor layout slides up while
 * the editor has focus.
 */
using System;
using System.Globalization;
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MassageDetailsView : ContentPage
    {
        /// <summary>
        /// Set by the over-limit branch so that the Text reassignment there, which raises
        /// TextChanged again, does not rerun that branch.
        /// </summary>
        bool checkentry;

        public MassageDetailsView(string msgType, string msgID)
        {
            try
            {
                Analytics.TrackEvent("MassageDetailsView-View");
                MessageDetailsViewModel viewModel = new MessageDetailsViewModel(msgType, msgID);
                InitializeComponent();
                BindingContext = viewModel;

                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    // Shifts the layout up 350 while editing; on unfocus the default arguments
                    // move it back to 0,0.
                    this.message.Focused += (s, e) => editorlayout.SetLayoutPosition(true, 0, -350);
                    this.message.Unfocused += (s, e) => editorlayout.SetLayoutPosition(false);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        /// <summary>
        /// Clears the ListView selection as soon as an item is selected.
        /// </summary>
        public void DeselectItem(object sender, EventArgs e)
        {
            try
            {
                ((ListView)sender).SelectedItem = null;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        async void message_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Example: 300 characters shows "300 / 256".
                this.labelCount.Text = $"{message.Text.Length} / 256";
                Editor entry = sender as Editor;
                string orginalText = entry.Text;
                if (orginalText.Length > 256 && checkentry==false)
                {
                    checkentry = true;
                    send.IsEnabled = false;
                    entry.Text = string.Format(string.Format(CultureInfo.InvariantCulture, orginalText));
                    entry.Unfocus();
                    this.labelCount.Text = $"{message.Text.Length} / 256";
                    this.labelCount.TextColor = Color.Red;
                }
                // Any length of 256 or less resets the colour, the flag and the send button, so
                // the limit branch can run again later.
                if (orginalText.Length <= 256)
                {
                    this.labelCount.TextColor=Color.Black;
                    checkentry = false;
                    send.IsEnabled = true;
                }
            }

            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        
    }
    public static class LayoutHelper
    {
        /// <summary>
        /// Both branches animate linearly to (x, y) over length milliseconds, so onFocus does not
        /// change the result.
        /// </summary>
        public static void SetLayoutPosition(this Layout layout, bool onFocus, int x = 0, int y = 0, uint length = 50)
        {
            if (onFocus)
            {
                layout.TranslateTo(x, y, length, Easing.Linear);
                return;
            }
            layout.TranslateTo(x, y, length, Easing.Linear);
        }
    }
}
