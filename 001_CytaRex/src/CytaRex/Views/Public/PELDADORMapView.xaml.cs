/*
 * Shows a map page whose view model gets the map control, centres the map on a fixed start
 * position and runs a collapsible bottom sheet. Pan-completed and tap gestures both call one
 * toggle that animates the sheet's HeightRequest between 44 units and a quarter of the screen
 * height. Tapping a pin's info window opens a modal popup with that pin's position and address.
 * Each handler catches exceptions and sends them to ExceptionHandler.ExcCatch.
 */
using CytaRex.Services.Common;
using CytaRex.ViewModels.Public;
using System;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using CytaRex.Localization;

namespace CytaRex.Views.Public
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PELDADORMapView : BaseView
    {
        /// <summary>
        /// Centre of the first visible region, which spans a 1000 metre radius around it; it is
        /// public, static and writable, so other code can change it for later instances.
        /// </summary>
        public static Position startPosition = new Position(21.492964, 39.2482371);
        /// <summary>
        /// Collapsed sheet height, used as the target of the opening animation;
        /// HandleTheBottomsheet repeats 44 as a literal, so the two must stay equal.
        /// </summary>
        double draggableViewEndHieght = 44;
        public PELDADORMapView()
        {
            try
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("PELDADORMapView-View");

                if (DeviceInfo.Manufacturer == "HUAWEI")
                {
                    // On this manufacturer InitializeComponent never runs, so peldador_map and
                    // MapBottomSheet stay unset and the page shows no content; the URL is launched
                    // without awaiting it.
                    Launcher.OpenAsync(new Uri("https://www.google.com/maps/d/u/0/viewer?iwloc=lyrftr:msid:201247577675916198390.00049d5876a1c223ad8a9,00049efa7f9ed3c5a9c75,,,0,-31&msa=0&mid=zmTfx_q39WkA.koePdnzb1fk4"));
                }
                else
                {
                    InitializeComponent();
                    // Runs after InitializeComponent because peldador_map only exists once the
                    // XAML is loaded.
                    BindingContext = new PELDADORMapViewModel(peldador_map);
                    ((MapItemTemplateSelector)Resources["MapItemTemplateSelector"]).DataTemplate = CreatePinTemplate();
                    peldador_map.MoveToRegion(MapSpan.FromCenterAndRadius(
        startPosition, Distance.FromMeters(1000)), true);

                    var displayInfo = DeviceDisplay.MainDisplayInfo;

                    if (MapBottomSheet.Height != 0)
                    {
                        // Grows the sheet from 0 to 44 over 600 ms, updating every 32 ms; it is
                        // skipped when Height reads exactly 0.
                        MapBottomSheet.Animate("anim"
                                        , (input) =>
                                        {
                                            MapBottomSheet.HeightRequest = input;
                                        }, 0, draggableViewEndHieght, 32, 600, Easing.CubicOut);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // Only a finished pan toggles the sheet, and it toggles once whatever the drag's
            // direction or distance.
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    break;
                case GestureStatus.Running:
                    break;
                case GestureStatus.Completed:
                    HandleTheBottomsheet();
                    break;
                case GestureStatus.Canceled:
                    break;
                default:
                    break;
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            HandleTheBottomsheet();
        }

        private void HandleTheBottomsheet()
        {
            // The open height is a quarter of MainDisplayInfo.Height, converted from pixels to
            // device-independent units by dividing by Density.
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            double height = displayInfo.Height / displayInfo.Density;

            try
            {
                // Exact match on 44 decides the direction, so any other height, including one
                // mid-animation, takes the closing branch. For example, 2400 px at density 3 gives
                // 800 units, so the sheet opens to 200.
                if (MapBottomSheet.Height == 44)
                {
                    MapBottomSheet.Animate("anim"
                    , (input) =>
                    {
                        MapBottomSheet.HeightRequest = input;
                    }, 44, height / 4, 32, 500, Easing.CubicOut);
                }
                else
                {
                    // Both branches use the name "anim", so a new toggle uses the same animation
                    // name as one still running.
                    MapBottomSheet.Animate("anim"
                    , (input) =>
                    {
                        MapBottomSheet.HeightRequest = input;
                    }, height / 4, 44, 32, 500, Easing.SinOut);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private async void peldador_map_InfoWindowClicked(object sender, InfoWindowClickedEventArgs e)
        {
            try
            {
                // The popup gets the position and address of the map's current SelectedPin.
                await Shell.Current.Navigation.PushModalAsync(new PELDADORMapPopUpView(peldador_map.SelectedPin.Position, peldador_map.SelectedPin.Address));

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
