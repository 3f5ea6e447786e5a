/*
 * Builds the right-to-left student home page in code: profile header, shortcut icons and today's
 * schedule list.
 */
using CytaRex.Views.Common;
using Xamarin.Forms;

namespace CytaRex.Views.Academic.Student
{
    public partial class StudentMainPageView : ContentPage
    {
        private ToolbarItem NotificationsBarBtn;
        /// <summary>
        /// Starts hidden and sits in the schedule list's grid row.
        /// </summary>
        private Frame LoadingIndicatorFrame;

        private void InitializeComponent()
        {
            GridLength Star(double value) => new GridLength(value, GridUnitType.Star);

            FlowDirection = FlowDirection.RightToLeft;
            SetDynamicResource(BackgroundColorProperty, "PageBackgroundColor");

            NotificationsBarBtn = new ToolbarItem
            {
                StyleId = "NotificationsBarBtn",
                Order = ToolbarItemOrder.Primary
            };
            NotificationsBarBtn.SetBinding(MenuItem.TextProperty, "unread[0].UnReadCount", BindingMode.OneWay);
            NotificationsBarBtn.Clicked += Notifications_Tapped;
            ToolbarItems.Add(NotificationsBarBtn);

            var rootGrid = new Grid
            {
                Padding = new Thickness(10, 5),
                RowDefinitions =
                {
                    new RowDefinition { Height = Star(0.3) },
                    new RowDefinition { Height = Star(0.1) },
                    new RowDefinition { Height = Star(0.6) }
                }
            };

            // Header card
            var headerFrame = new Frame
            {
                CornerRadius = 20,
                Padding = new Thickness(0)
            };
            headerFrame.SetDynamicResource(StyleProperty, "GradinateGreenFrame");
            Grid.SetRow(headerFrame, 0);

            var headerGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = Star(0.7) },
                    new RowDefinition { Height = Star(0.3) }
                }
            };

            var profileGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = Star(0.5) },
                    new ColumnDefinition { Width = Star(0.7) }
                }
            };
            Grid.SetRow(profileGrid, 0);

            var greetingStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(0, 30, 0, 10)
            };
            Grid.SetColumn(greetingStack, 1);

            var welcomeLabel = new Label
            {
                Text = "مرحباً",
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label))
            };
            welcomeLabel.SetDynamicResource(StyleProperty, "whiteLabel");
            greetingStack.Children.Add(welcomeLabel);

            var studentNameLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start
            };
            studentNameLabel.SetBinding(Label.TextProperty, "studentInfo.studentName", BindingMode.TwoWay);
            studentNameLabel.SetDynamicResource(StyleProperty, "whiteLabel");
            greetingStack.Children.Add(studentNameLabel);

            profileGrid.Children.Add(greetingStack);

            var userImage = new Image
            {
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            userImage.SetBinding(Image.SourceProperty, "userImage", BindingMode.TwoWay);

            var imageFrame = new Frame
            {
                BorderColor = Color.White,
                HeightRequest = 80,
                WidthRequest = 80,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                CornerRadius = 40,
                IsClippedToBounds = true,
                Padding = new Thickness(0),
                Content = userImage
            };
            AbsoluteLayout.SetLayoutBounds(imageFrame, new Rectangle(0.5, 0.5, 200, 200));
            AbsoluteLayout.SetLayoutFlags(imageFrame, AbsoluteLayoutFlags.PositionProportional);

            var imageLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            imageLayout.Children.Add(imageFrame);

            var innerRingFrame = new Frame
            {
                CornerRadius = 47,
                BorderColor = Color.WhiteSmoke,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Content = imageLayout
            };
            AbsoluteLayout.SetLayoutBounds(innerRingFrame, new Rectangle(0.5, 0.5, 95, 95));
            AbsoluteLayout.SetLayoutFlags(innerRingFrame, AbsoluteLayoutFlags.PositionProportional);

            var innerRingLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            innerRingLayout.Children.Add(innerRingFrame);

            var outerRingFrame = new Frame
            {
                BorderColor = Color.LightGray,
                BackgroundColor = Color.Transparent,
                CornerRadius = 57,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Content = innerRingLayout
            };
            AbsoluteLayout.SetLayoutBounds(outerRingFrame, new Rectangle(0.5, 0.5, 115, 115));
            AbsoluteLayout.SetLayoutFlags(outerRingFrame, AbsoluteLayoutFlags.PositionProportional);

            var outerRingLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            outerRingLayout.Children.Add(outerRingFrame);

            var imageStack = new StackLayout();
            imageStack.Children.Add(outerRingLayout);
            profileGrid.Children.Add(imageStack);

            headerGrid.Children.Add(profileGrid);

            // Shortcuts
            var shortcutsGrid = new Grid
            {
                FlowDirection = FlowDirection.RightToLeft,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = Star(0.33) },
                    new ColumnDefinition { Width = Star(0.33) },
                    new ColumnDefinition { Width = Star(0.33) }
                }
            };
            Grid.SetRow(shortcutsGrid, 1);

            var scheduleLabel = new Label
            {
                FontFamily = (string)Application.Current.Resources["SolidFont"],
                Text = "\uF0CE",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 25
            };
            scheduleLabel.SetDynamicResource(StyleProperty, "whiteLabel");
            Grid.SetColumn(scheduleLabel, 0);
            var scheduleTap = new TapGestureRecognizer();
            scheduleTap.Tapped += ScheduleLabel_Tapped;
            scheduleLabel.GestureRecognizers.Add(scheduleTap);
            shortcutsGrid.Children.Add(scheduleLabel);

            var studentCardLabel = new Label
            {
                FontFamily = (string)Application.Current.Resources["RegularFont"],
                Text = "\uF2C2",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 25
            };
            studentCardLabel.SetDynamicResource(StyleProperty, "whiteLabel");
            Grid.SetColumn(studentCardLabel, 1);
            var studentCardTap = new TapGestureRecognizer();
            studentCardTap.Tapped += StudentCard_Tapped;
            studentCardLabel.GestureRecognizers.Add(studentCardTap);
            shortcutsGrid.Children.Add(studentCardLabel);

            var chatGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(0),
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = Star(0.33) },
                    new RowDefinition { Height = Star(0.67) }
                }
            };
            Grid.SetColumn(chatGrid, 2);

            var inboxCounterLabel = new Label
            {
                TextColor = Color.Red,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(30, 0, 0, 0),
                Padding = new Thickness(0)
            };
            inboxCounterLabel.SetBinding(Label.TextProperty, "inboxCounter", BindingMode.OneWay);
            chatGrid.Children.Add(inboxCounterLabel);

            var chatLabel = new Label
            {
                FontFamily = (string)Application.Current.Resources["RegularFont"],
                Text = "\uF075",
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 22
            };
            chatLabel.SetDynamicResource(StyleProperty, "whiteLabel");
            Grid.SetRow(chatLabel, 1);
            var chatTap = new TapGestureRecognizer();
            chatTap.Tapped += Chat_Tapped;
            chatLabel.GestureRecognizers.Add(chatTap);
            chatGrid.Children.Add(chatLabel);

            shortcutsGrid.Children.Add(chatGrid);
            headerGrid.Children.Add(shortcutsGrid);

            headerFrame.Content = headerGrid;
            rootGrid.Children.Add(headerFrame);

            // Today's schedule title
            var scheduleTitleStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10
            };
            Grid.SetRow(scheduleTitleStack, 1);

            scheduleTitleStack.Children.Add(new BoxView
            {
                HeightRequest = 40,
                WidthRequest = 6,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            });

            var scheduleTitleLabel = new Label
            {
                Text = "جدول اليوم",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold
            };
            scheduleTitleLabel.SetDynamicResource(StyleProperty, "greenLabel");
            scheduleTitleStack.Children.Add(scheduleTitleLabel);

            rootGrid.Children.Add(scheduleTitleStack);

            // Today's schedule list
            var scheduleCollection = new CollectionView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(scheduleCollection, 2);
            scheduleCollection.SetBinding(ItemsView.ItemsSourceProperty, "TodaySchedule", BindingMode.TwoWay);

            var emptyStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 15,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var emptyFrame = new Frame
            {
                Padding = new Thickness(13)
            };
            emptyFrame.SetDynamicResource(StyleProperty, "ContentFrame");

            var emptyLabel = new Label
            {
                RotationY = Device.RuntimePlatform == Device.iOS ? 180 : 0,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Text = "لايوجد جدول حاليًّا"
            };
            emptyLabel.SetDynamicResource(StyleProperty, "grayLabel");

            emptyFrame.Content = emptyLabel;
            emptyStack.Children.Add(emptyFrame);
            scheduleCollection.EmptyView = emptyStack;

            scheduleCollection.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                ItemSpacing = 10
            };
            scheduleCollection.ItemTemplate = new DataTemplate(LoadScheduleTemplate);

            rootGrid.Children.Add(scheduleCollection);

            // Loading indicator
            LoadingIndicatorFrame = new Frame
            {
                StyleId = "LoadingIndicatorFrame",
                Style = (Style)Application.Current.Resources["LoadingFrame"],
                IsVisible = false,
                VerticalOptions = LayoutOptions.Start,
                Content = new LoadingIndicatorView()
            };
            Grid.SetRow(LoadingIndicatorFrame, 2);
            rootGrid.Children.Add(LoadingIndicatorFrame);

            Content = rootGrid;
        }
    }
}
