/*
 * Builds the clinics page in code as a right-to-left, four-row grid: a header, a no-file message,
 * a bound list of current queue entries and two rows of tile buttons. The message and the sections
 * toggle through the "VisableEmpty" and "Visable" bindings, and a loading frame overlays row 2.
 * Each tile button takes its command by name from the binding context.
 */
using CytaRex.Localization.Common;
using CytaRex.Localization;
using Xamarin.Forms;

namespace CytaRex.Views.Common
{
    public partial class ClinicsView : BaseView
    {
        /// <summary>
        /// These stay null until InitializeComponent assigns them at its end.
        /// </summary>
        private StackLayout fileLayout, fileLayout2, fileLayout3;
        private CollectionView QueueList;
        private Button ReservationBtn, VisitsBtn, MyReservBtn, TabeenBtn;
        private Frame LoadingIndicatorFrame;

        private void InitializeComponent()
        {
            var solidFont = (string)Application.Current.Resources["SolidFont"];

            FlowDirection = FlowDirection.RightToLeft;
            this.SetDynamicResource(VisualElement.BackgroundColorProperty, "PageBackgroundColor");

            var rootGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(0.50, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.20, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.20, GridUnitType.Star) }
                },
                Margin = new Thickness(10)
            };

            // Header
            var headerLabel = new Label
            {
                Text = LocalQlessView.LBLClin,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 18,
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold
            };
            var headerFrame = new Frame
            {
                CornerRadius = 10,
                HeightRequest = 30,
                Content = headerLabel
            };
            headerFrame.SetDynamicResource(VisualElement.StyleProperty, "GradinateGreenFrame");
            Grid.SetRow(headerFrame, 0);
            var headerLayout = new StackLayout();
            Grid.SetRow(headerLayout, 0);
            headerLayout.Children.Add(headerFrame);
            rootGrid.Children.Add(headerLayout);

            // No file message
            var noFileLabel = new Label
            {
                Text = LocalQlessView.LBLNoFile,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(noFileLabel, 1);
            noFileLabel.SetBinding(VisualElement.IsVisibleProperty, "VisableEmpty");
            noFileLabel.SetDynamicResource(VisualElement.StyleProperty, "primarylabel");
            noFileLabel.FontSize = 18;
            rootGrid.Children.Add(noFileLabel);

            // Current queue list
            var queueLayout = new StackLayout
            {
                Margin = new Thickness(0, 10, 0, 10)
            };
            Grid.SetRow(queueLayout, 1);
            queueLayout.SetBinding(VisualElement.IsVisibleProperty, "Visable");

            var currentLabel = new Label
            {
                Text = LocalPatientSubQueueView.LBLCurrent,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start
            };
            currentLabel.SetDynamicResource(VisualElement.StyleProperty, "greenLabel");
            queueLayout.Children.Add(currentLabel);

            var queueFrame = new Frame
            {
                Padding = new Thickness(0)
            };
            queueFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");

            var queueList = new CollectionView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                FlowDirection = FlowDirection.RightToLeft,
                Margin = new Thickness(0)
            };
            queueList.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Data", BindingMode.OneWay));

            var emptyLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 15,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var emptyLabel = new Label
            {
                RotationY = Device.RuntimePlatform == Device.iOS ? 180 : 0,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            emptyLabel.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
            emptyLabel.Text = " لايوجد لديك حجز ";
            emptyLayout.Children.Add(emptyLabel);
            queueList.EmptyView = emptyLayout;

            queueList.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                ItemSpacing = 10
            };
            queueList.ItemTemplate = LoadDataTemplate();

            queueFrame.Content = queueList;
            queueLayout.Children.Add(queueFrame);
            rootGrid.Children.Add(queueLayout);

            // Reservation and visits
            var servicesLayout = new StackLayout();
            servicesLayout.SetBinding(VisualElement.IsVisibleProperty, "Visable");
            Grid.SetRow(servicesLayout, 2);

            var servicesGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.50, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.50, GridUnitType.Star) }
                },
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            var reservationFrame = new Frame
            {
                HeightRequest = 150,
                WidthRequest = 180,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            reservationFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");
            Grid.SetColumn(reservationFrame, 0);
            var reservationGrid = CreateTileGrid();
            var reservationButton = CreateTileButton("\uf073", solidFont, 28, "ReservationPageCommand");
            reservationGrid.Children.Add(reservationButton);
            reservationGrid.Children.Add(CreateTileLabel(LocalQlessView.LBLReservation));
            reservationFrame.Content = reservationGrid;
            servicesGrid.Children.Add(reservationFrame);

            var visitsFrame = new Frame
            {
                HeightRequest = 150,
                WidthRequest = 180,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            visitsFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");
            Grid.SetColumn(visitsFrame, 1);
            var visitsGrid = CreateTileGrid();
            var visitsButton = CreateTileButton("\uf274", solidFont, 28, "VisitsPageCommand");
            visitsGrid.Children.Add(visitsButton);
            visitsGrid.Children.Add(CreateTileLabel(LocalQlessView.LBLVisits));
            visitsFrame.Content = visitsGrid;
            servicesGrid.Children.Add(visitsFrame);

            servicesLayout.Children.Add(servicesGrid);
            rootGrid.Children.Add(servicesLayout);

            // My reservations and family
            var familyLayout = new StackLayout();
            Grid.SetRow(familyLayout, 3);
            familyLayout.SetBinding(VisualElement.IsVisibleProperty, "Visable");

            var familyGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.50, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.50, GridUnitType.Star) }
                },
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(familyGrid, 3);

            var myReservationsFrame = new Frame
            {
                HeightRequest = 150,
                WidthRequest = 180,
                Margin = new Thickness(0, 0, 0, 10),
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            myReservationsFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");
            Grid.SetColumn(myReservationsFrame, 0);
            var myReservationsGrid = CreateTileGrid();
            var myReservationsButton = CreateTileButton("\uf784", solidFont, 28, "MyReservationPageCommand");
            myReservationsGrid.Children.Add(myReservationsButton);
            myReservationsGrid.Children.Add(CreateTileLabel(LocalQlessView.LBLReservs));
            myReservationsFrame.Content = myReservationsGrid;
            familyGrid.Children.Add(myReservationsFrame);

            var familyFrame = new Frame
            {
                HeightRequest = 150,
                WidthRequest = 180,
                Margin = new Thickness(0, 0, 0, 10),
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            familyFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");
            Grid.SetColumn(familyFrame, 1);
            var familyTileGrid = CreateTileGrid();
            var tabeenButton = CreateTileButton("\uf500", solidFont, 23, "FamilyPatientPageCommand");
            familyTileGrid.Children.Add(tabeenButton);
            familyTileGrid.Children.Add(CreateTileLabel(LocalQlessView.LBLTabeen));
            familyFrame.Content = familyTileGrid;
            familyGrid.Children.Add(familyFrame);

            familyLayout.Children.Add(familyGrid);
            rootGrid.Children.Add(familyLayout);

            // Loading indicator
            var loadingFrame = new Frame();
            Grid.SetRow(loadingFrame, 2);
            loadingFrame.SetDynamicResource(VisualElement.StyleProperty, "LoadingFrame");
            loadingFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("LoadingFrameVisable", BindingMode.TwoWay));
            loadingFrame.Content = new LoadingIndicatorView();
            rootGrid.Children.Add(loadingFrame);

            this.fileLayout = queueLayout;
            this.QueueList = queueList;
            this.fileLayout2 = servicesLayout;
            this.ReservationBtn = reservationButton;
            this.VisitsBtn = visitsButton;
            this.fileLayout3 = familyLayout;
            this.MyReservBtn = myReservationsButton;
            this.TabeenBtn = tabeenButton;
            this.LoadingIndicatorFrame = loadingFrame;

            Content = rootGrid;
        }

        /// <summary>
        /// Three auto-height rows: the button takes row 0 by default and the label row 2, so row 1
        /// stays empty.
        /// </summary>
        private static Grid CreateTileGrid()
        {
            return new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
        }

        private static Button CreateTileButton(string icon, string fontFamily, double fontSize, string commandPath)
        {
            var button = new Button
            {
                Margin = new Thickness(0, 20, 0, 0),
                Text = icon,
                FontFamily = fontFamily
            };
            button.SetDynamicResource(VisualElement.StyleProperty, "PrimaryButton");
            button.FontSize = fontSize;
            button.HorizontalOptions = LayoutOptions.CenterAndExpand;
            button.VerticalOptions = LayoutOptions.CenterAndExpand;
            // The one-way binding resolves commandPath on the page's binding context.
            button.SetBinding(Button.CommandProperty, new Binding(commandPath, BindingMode.OneWay));
            return button;
        }

        private static Label CreateTileLabel(string text)
        {
            var label = new Label();
            label.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
            label.Text = text;
            label.VerticalOptions = LayoutOptions.CenterAndExpand;
            label.HorizontalOptions = LayoutOptions.CenterAndExpand;
            // Row 2 places the label below the button.
            Grid.SetRow(label, 2);
            return label;
        }
    }
}
