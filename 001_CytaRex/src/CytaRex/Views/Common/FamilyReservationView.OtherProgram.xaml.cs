/*
 * Builds the family reservation page and, in code, the card layout for each reservation entry. The
 * constructor loads the XAML, makes a FamilyReservationViewModel the binding context and sets text
 * flow direction from the selected language. CreateReservationTemplate returns a DataTemplate
 * whose factory builds a fresh card each time it runs, with labels bound by property name to the
 * item it is given. GetStaticStyle looks up styles for that card once per build, while other
 * elements use dynamic resources that keep following later resource changes.
 */
using System.Collections.Generic;
using CytaRex.Helpers.Common;
using CytaRex.Localization.Common;
using CytaRex.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FamilyReservationView : ContentPage
    {
        public FamilyReservationView(PatientProfileDetailsModel patientProfileDetailsModel = null)
        {
            // The XAML is loaded first so that its elements exist before the binding context is
            // set and they resolve their bindings against the view model.
            InitializeComponent();
            // The page's Navigation and the optional profile go to the view model; when the caller
            // omits the argument, the profile passed is null.
            BindingContext = new FamilyReservationViewModel(Navigation, patientProfileDetailsModel);
            // The language code is compared as an int against the enum values, and it is read
            // again for the English test when it is not Arabic.
            if (LocalLocalizedResources.GetSelectedLanguageCode() == (int)Constant.Language.Arabic)
            {
                FlowDirection = FlowDirection.RightToLeft;
            }
            else if (LocalLocalizedResources.GetSelectedLanguageCode() == (int)Constant.Language.English)
            {
                FlowDirection = FlowDirection.LeftToRight;
            }
            else
            {
                // Any code other than Arabic or English, for example a third language, falls back
                // to inheriting the direction from the parent.
                FlowDirection = FlowDirection.MatchParent;
            }
        }

        /// <summary>
        /// Page-level resources win over application-level ones with the same key. The result is
        /// null when neither dictionary has the key or when the value found is not a Style, and
        /// assigning null leaves the label with its default look.
        /// </summary>
        private Style GetStaticStyle(string key)
        {
            // The Resources null check avoids a lookup on a page that has no resource dictionary.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value as Style;
            }
            // This is reached only when the page lookup failed. It reuses the same out variable,
            // so a non-Style value from the page is discarded.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value as Style;
            }
            return null;
        }

        /// <summary>
        /// Each card is a root grid with six auto-height rows. Only rows 0 to 2 receive content
        /// here: the header, the queue numbers and the status and doctor block.
        /// </summary>
        private DataTemplate CreateReservationTemplate()
        {
            // The lambda runs once per realized item, so every card gets its own controls and
            // bindings, and the static styles are resolved again on each run.
            return new DataTemplate(() =>
            {
                var rootGrid = new Grid
                {
                    RowSpacing = 0,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };

                // Reservation code and date
                var headerGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };

                // This card header reads as a four-part line: caption, bound code, caption, bound
                // date, placed in columns 0 to 3 of row 0.
                var reservedLabel = new Label { Text = LocalPatientSubQueueView.LBLResvd, Style = GetStaticStyle("grayLabel"), FontSize = 15 };
                headerGrid.Children.Add(reservedLabel, 0, 0);

                var reservationCodeLabel = new Label { Style = GetStaticStyle("grayLabel"), FontSize = 15 };
                // The binding paths are plain strings resolved against the item's binding context.
                // A misspelled path only leaves the text empty, so "QueuDate" must match the
                // item's property exactly.
                reservationCodeLabel.SetBinding(Label.TextProperty, "ReservationCode", BindingMode.TwoWay);
                headerGrid.Children.Add(reservationCodeLabel, 1, 0);

                var historyLabel = new Label { Text = LocalPatientSubQueueView.LBLHistory, Style = GetStaticStyle("grayLabel"), FontSize = 15 };
                headerGrid.Children.Add(historyLabel, 2, 0);

                var queueDateLabel = new Label { Style = GetStaticStyle("grayLabel"), FontSize = 15 };
                queueDateLabel.SetBinding(Label.TextProperty, "QueuDate", BindingMode.TwoWay);
                headerGrid.Children.Add(queueDateLabel, 3, 0);

                var headerFrame = new Frame
                {
                    CornerRadius = 10,
                    HeightRequest = 30,
                    Content = new StackLayout { Children = { headerGrid } }
                };
                // A dynamic resource stays linked to the "ContentFrame" key, unlike the one-time
                // lookup in GetStaticStyle.
                headerFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");
                // No row is set on the header frame, so it takes row 0 by default.
                rootGrid.Children.Add(headerFrame);

                // Queue position and number of patients ahead
                var queueGrid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    Margin = new Thickness(0, 0, 0, 10),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(0.30, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.10, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.30, GridUnitType.Star) }
                    }
                };
                // The queue grid uses star widths in the ratio 3:1:3. At 700 units of width the
                // columns come to 300, 100 and 300, which centers the narrow separator column
                // between the two numbers.
                Grid.SetRow(queueGrid, 1);

                var slotNoLabel = new Label
                {
                    FontSize = 30,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                slotNoLabel.SetBinding(Label.TextProperty, "SlotNo", BindingMode.TwoWay);
                // Setting the style after the explicit FontSize and options does not undo them,
                // because values set directly on the label take precedence over style setters.
                slotNoLabel.SetDynamicResource(VisualElement.StyleProperty, "greenLabel");
                queueGrid.Children.Add(slotNoLabel, 0, 0);

                var slotLine = new BoxView
                {
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Opacity = 1,
                    Margin = new Thickness(0, 70, 10, 0),
                    Color = Color.Gray
                };
                slotLine.SetDynamicResource(VisualElement.StyleProperty, "BoxViewStyle");
                // The line shares cell (0,0) with the slot number. Its 70-unit top margin pushes
                // it below the number so it reads as an underline, and the 10-unit right margin
                // keeps it clear of the separator column.
                queueGrid.Children.Add(slotLine, 0, 0);

                // The caption is a literal Arabic string rather than a localized resource, so it
                // does not change with the selected language.
                var yourTurnLabel = new Label
                {
                    Text = "ترتيبك",
                    FontSize = 18,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                yourTurnLabel.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
                queueGrid.Children.Add(yourTurnLabel, 0, 1);

                var upperSeparator = new BoxView
                {
                    HeightRequest = 1,
                    WidthRequest = 1,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(0, 0, 0, 0),
                    Opacity = 1,
                    Color = Color.Gray
                };
                upperSeparator.SetDynamicResource(VisualElement.StyleProperty, "BoxViewStyle");
                // The 1x1 boxes in the middle column, one per row, act as the divider between the
                // two number blocks.
                queueGrid.Children.Add(upperSeparator, 1, 0);

                var lowerSeparator = new BoxView
                {
                    HeightRequest = 1,
                    WidthRequest = 1,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(0, 0, 0, 0),
                    Opacity = 1,
                    Color = Color.Gray
                };
                lowerSeparator.SetDynamicResource(VisualElement.StyleProperty, "BoxViewStyle");
                queueGrid.Children.Add(lowerSeparator, 1, 1);

                var waitNoLabel = new Label
                {
                    FontSize = 30,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                waitNoLabel.SetBinding(Label.TextProperty, "WaitNo", BindingMode.TwoWay);
                waitNoLabel.SetDynamicResource(VisualElement.StyleProperty, "greenLabel");
                queueGrid.Children.Add(waitNoLabel, 2, 0);

                var waitLine = new BoxView
                {
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Opacity = 1,
                    Margin = new Thickness(10, 70, 0, 0),
                    Color = Color.Gray
                };
                waitLine.SetDynamicResource(VisualElement.StyleProperty, "BoxViewStyle");
                // This mirrors slotLine, with the 10-unit margin on the left so that both
                // underlines stop short of the middle column.
                queueGrid.Children.Add(waitLine, 2, 0);

                var aheadLabel = new Label
                {
                    Text = "امامك",
                    FontSize = 18,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                aheadLabel.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
                queueGrid.Children.Add(aheadLabel, 2, 1);

                rootGrid.Children.Add(queueGrid);

                // Reservation status and doctor
                var detailsGrid = new Grid
                {
                    Padding = new Thickness(0),
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    }
                };
                // The details grid goes in row 2 of the card and stacks the status frame above the
                // doctor frame.
                Grid.SetRow(detailsGrid, 2);

                var statusLabel = new Label
                {
                    Style = GetStaticStyle("whiteLabel"),
                    FontSize = 18,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                statusLabel.SetBinding(Label.TextProperty, "ReservationStatusNameAr", BindingMode.TwoWay);

                var statusGrid = new Grid();
                statusGrid.Children.Add(statusLabel);

                var statusFrame = new Frame
                {
                    CornerRadius = 10,
                    HeightRequest = 30,
                    BorderColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10, 10, 10, 10),
                    Content = new StackLayout { Children = { statusGrid } }
                };
                // The status background comes from the item's CaseColor, so each card's status
                // colour follows its own data. No mode is given, so the property's default mode
                // applies.
                statusFrame.SetBinding(VisualElement.BackgroundColorProperty, "CaseColor");
                detailsGrid.Children.Add(statusFrame, 0, 0);

                // The doctor frame lays the localized title and the bound name side by side,
                // centered horizontally.
                var doctorTitleLabel = new Label { Text = LocalVisitsView.LBLDr, Style = GetStaticStyle("whiteLabel"), FontSize = 18 };

                var doctorNameLabel = new Label { Style = GetStaticStyle("whiteLabel"), FontSize = 18 };
                doctorNameLabel.SetBinding(Label.TextProperty, "DrNameAr", BindingMode.TwoWay);

                var doctorFrame = new Frame
                {
                    CornerRadius = 10,
                    HeightRequest = 30,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10, 10, 10, 10),
                    Content = new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.Center,
                        Orientation = StackOrientation.Horizontal,
                        Children = { doctorTitleLabel, doctorNameLabel }
                    }
                };
                doctorFrame.SetDynamicResource(VisualElement.StyleProperty, "GradinateGreenFrame");
                detailsGrid.Children.Add(doctorFrame, 0, 1);

                rootGrid.Children.Add(detailsGrid);

                // The factory returns the root grid, so each item gets its own card instance.
                return rootGrid;
            });
        }
    }
}
