/*
 * Builds in code the DataTemplate that renders one reservation item for FamilyReservationView.
 * Each time the template is realized, it creates a fresh Frame whose labels bind to the item's
 * ReservationCode, QueuDate, ReservationStartTime, DrNameAr, ServiceNameAr and CaseColor.
 * GetStaticStyle resolves named styles once, as each view is created, by searching the page's
 * resources and then the application's.
 */
using Xamarin.Forms;

namespace CytaRex.Views.Common
{
    public partial class FamilyReservationView : ContentPage
    {
        /// <summary>
        /// The factory lambda runs for each realized item, so no views are shared between items,
        /// and the bindings resolve against each item's BindingContext.
        /// </summary>
        private DataTemplate CreateReservationTemplate()
        {
            return new DataTemplate(() =>
            {
                Frame lFrame = new Frame
                {
                    Padding = new Thickness(0)
                };
                lFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");

                // The two star columns split the width 0.50 to 1.20, so the left column gets about
                // 29% (0.5 / 1.7) and the right column about 71%.
                Grid lMainGrid = new Grid
                {
                    Margin = new Thickness(10),
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(0.50, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1.20, GridUnitType.Star) }
                    }
                };

                // Right-to-left flow lays out the stack's children from the right edge, and the
                // nested grid inherits this direction.
                StackLayout lReservationStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    FlowDirection = FlowDirection.RightToLeft
                };
                Grid.SetRow(lReservationStack, 0);
                Grid.SetColumn(lReservationStack, 0);

                Grid lReservationGrid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 5,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };

                // The three gray labels stack the reservation code, queue date and start time
                // vertically, at row indices 0, 1 and 2 of the inner grid.
                Label lReservationCode = new Label
                {
                    Style = GetStaticStyle("grayLabel"),
                    FontSize = 15
                };
                lReservationCode.SetBinding(Label.TextProperty, "ReservationCode", BindingMode.OneWay);
                Grid.SetRow(lReservationCode, 0);
                lReservationGrid.Children.Add(lReservationCode);

                Label lQueuDate = new Label
                {
                    Style = GetStaticStyle("grayLabel"),
                    FontSize = 15
                };
                lQueuDate.SetBinding(Label.TextProperty, "QueuDate", BindingMode.OneWay);
                Grid.SetRow(lQueuDate, 1);
                lReservationGrid.Children.Add(lQueuDate);

                Label lReservationTime = new Label
                {
                    Style = GetStaticStyle("grayLabel"),
                    FontSize = 15
                };
                lReservationTime.SetBinding(Label.TextProperty, "ReservationStartTime", BindingMode.OneWay);
                Grid.SetRow(lReservationTime, 2);
                lReservationGrid.Children.Add(lReservationTime);

                lReservationStack.Children.Add(lReservationGrid);
                lMainGrid.Children.Add(lReservationStack);

                // The 4-by-1 colored marker is given no row or column, so it falls into row 0,
                // column 0 next to the reservation stack and is pushed to the end of that cell.
                // Its color follows the item's CaseColor.
                BoxView lCaseBox = new BoxView
                {
                    HeightRequest = 1,
                    HorizontalOptions = LayoutOptions.End,
                    WidthRequest = 4,
                    Margin = new Thickness(10, 0, 10, 0),
                    Opacity = 1
                };
                lCaseBox.SetDynamicResource(VisualElement.StyleProperty, "BoxViewStyle");
                lCaseBox.SetBinding(BoxView.ColorProperty, "CaseColor");
                lMainGrid.Children.Add(lCaseBox);

                StackLayout lDoctorStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    FlowDirection = FlowDirection.RightToLeft
                };
                Grid.SetRow(lDoctorStack, 0);
                Grid.SetColumn(lDoctorStack, 1);

                Grid lDoctorGrid = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };

                // The fixed doctor title and the bound doctor name are both placed in row 0 of the
                // same grid, so they share that cell. The name carries a 20-unit right margin.
                Label lDoctorTitle = new Label
                {
                    Text = Localization.Common.LocalVisitsView.LBLDr,
                    Style = GetStaticStyle("grayLabel"),
                    FontSize = 18
                };
                Grid.SetRow(lDoctorTitle, 0);
                lDoctorGrid.Children.Add(lDoctorTitle);

                Label lDoctorName = new Label
                {
                    Style = GetStaticStyle("grayLabel"),
                    FontSize = 18,
                    Margin = new Thickness(0, 0, 20, 0)
                };
                lDoctorName.SetBinding(Label.TextProperty, "DrNameAr", BindingMode.OneWay);
                Grid.SetRow(lDoctorName, 0);
                lDoctorGrid.Children.Add(lDoctorName);

                // Unlike the other labels, the service name takes its style as a dynamic resource,
                // so it follows later replacement of the grayLabel resource, and it keeps the
                // default font size.
                Label lServiceName = new Label();
                lServiceName.SetBinding(Label.TextProperty, "ServiceNameAr", BindingMode.OneWay);
                lServiceName.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
                Grid.SetRow(lServiceName, 1);
                lDoctorGrid.Children.Add(lServiceName);

                lDoctorStack.Children.Add(lDoctorGrid);
                lMainGrid.Children.Add(lDoctorStack);

                lFrame.Content = lMainGrid;
                return lFrame;
            });
        }

        /// <summary>
        /// Returns the Style under aKey from the page's Resources first and then from
        /// Application.Current's. It returns null when the key is missing or the value is not a
        /// Style, and a null Style leaves the label with default styling. The lookup copies the
        /// style once, so later resource changes do not reach these labels.
        /// </summary>
        private Style GetStaticStyle(string aKey)
        {
            object lValue;
            if (Resources != null && Resources.TryGetValue(aKey, out lValue))
            {
                return lValue as Style;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(aKey, out lValue))
            {
                return lValue as Style;
            }
            return null;
        }
    }
}
