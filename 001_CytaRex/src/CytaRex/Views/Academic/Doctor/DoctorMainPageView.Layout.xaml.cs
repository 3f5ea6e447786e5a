/*
 * Builds the page in code: a bound header card, today's schedule list, and a hidden student-picker
 * popup.
 */
using Xamarin.Forms;

namespace CytaRex.Views.Academic.Doctor
{
    public partial class DoctorMainPageView : ContentPage
    {
        private ToolbarItem NotificationsBarBtn;
        /// <summary>
        /// Starts hidden and sits in row 2, drawn over the schedule list.
        /// </summary>
        private Grid StudentListPopup;
        private CollectionView StudentList;

        private void InitializeComponent()
        {
            SetDynamicResource(VisualElement.BackgroundColorProperty, "PageBackgroundColor");

            NotificationsBarBtn = new ToolbarItem();
            NotificationsBarBtn.SetBinding(MenuItem.TextProperty, new Binding("unread[0].UnReadCount", BindingMode.OneWay));
            NotificationsBarBtn.Order = ToolbarItemOrder.Primary;
            NotificationsBarBtn.Clicked += Notifications_Tapped;
            ToolbarItems.Add(NotificationsBarBtn);

            string regularFont = (string)Application.Current.Resources["RegularFont"];

            var mainGrid = new Grid
            {
                Padding = new Thickness(10, 5),
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.6, GridUnitType.Star) }
                }
            };

            // Header card
            var headerFrame = new Frame
            {
                CornerRadius = 20,
                Padding = new Thickness(0)
            };
            Grid.SetRow(headerFrame, 0);
            headerFrame.SetDynamicResource(VisualElement.StyleProperty, "GradinateGreenFrame");

            var headerGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(0.7, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) }
                }
            };

            var profileGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.7, GridUnitType.Star) }
                }
            };
            Grid.SetRow(profileGrid, 0);

            var greetingStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(0, 30, 0, 10)
            };
            Grid.SetColumn(greetingStack, 1);

            var welcomeLabel = new Label { Text = "مرحباً" };
            welcomeLabel.SetDynamicResource(VisualElement.StyleProperty, "whiteLabel");
            welcomeLabel.FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label));
            greetingStack.Children.Add(welcomeLabel);

            var doctorNameLabel = new Label();
            doctorNameLabel.SetBinding(Label.TextProperty, new Binding("doctorInfo.DOCTOR_NAME", BindingMode.TwoWay));
            doctorNameLabel.HorizontalTextAlignment = TextAlignment.Start;
            doctorNameLabel.SetDynamicResource(VisualElement.StyleProperty, "whiteLabel");
            greetingStack.Children.Add(doctorNameLabel);

            profileGrid.Children.Add(greetingStack);

            var photoStack = new StackLayout();
            var outerRingLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            var outerRingFrame = new Frame
            {
                BorderColor = Color.LightGray,
                BackgroundColor = Color.Transparent,
                CornerRadius = 57,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            AbsoluteLayout.SetLayoutBounds(outerRingFrame, new Rectangle(0.5, 0.5, 115, 115));
            AbsoluteLayout.SetLayoutFlags(outerRingFrame, AbsoluteLayoutFlags.PositionProportional);

            var innerRingLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            var innerRingFrame = new Frame
            {
                CornerRadius = 47,
                BorderColor = Color.WhiteSmoke,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            AbsoluteLayout.SetLayoutBounds(innerRingFrame, new Rectangle(0.5, 0.5, 95, 95));
            AbsoluteLayout.SetLayoutFlags(innerRingFrame, AbsoluteLayoutFlags.PositionProportional);

            var photoLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            var photoFrame = new Frame
            {
                BorderColor = Color.White,
                HeightRequest = 80,
                WidthRequest = 80,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                CornerRadius = 40,
                IsClippedToBounds = true,
                Padding = new Thickness(0)
            };
            AbsoluteLayout.SetLayoutBounds(photoFrame, new Rectangle(0.5, 0.5, 200, 200));
            AbsoluteLayout.SetLayoutFlags(photoFrame, AbsoluteLayoutFlags.PositionProportional);

            var userImage = new Image();
            userImage.SetBinding(Image.SourceProperty, new Binding("userImage", BindingMode.TwoWay));
            userImage.Aspect = Aspect.AspectFill;
            userImage.VerticalOptions = LayoutOptions.FillAndExpand;
            userImage.HorizontalOptions = LayoutOptions.FillAndExpand;
            photoFrame.Content = userImage;

            photoLayout.Children.Add(photoFrame);
            innerRingFrame.Content = photoLayout;
            innerRingLayout.Children.Add(innerRingFrame);
            outerRingFrame.Content = innerRingLayout;
            outerRingLayout.Children.Add(outerRingFrame);
            photoStack.Children.Add(outerRingLayout);
            profileGrid.Children.Add(photoStack);

            headerGrid.Children.Add(profileGrid);

            // Shortcuts row
            var shortcutsGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.33, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.33, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.33, GridUnitType.Star) }
                },
                FlowDirection = FlowDirection.RightToLeft
            };
            Grid.SetRow(shortcutsGrid, 1);

            var scheduleLabel = new Label
            {
                FontFamily = regularFont,
                Text = "\uF022"
            };
            scheduleLabel.SetDynamicResource(VisualElement.StyleProperty, "whiteLabel");
            Grid.SetColumn(scheduleLabel, 0);
            scheduleLabel.VerticalOptions = LayoutOptions.Center;
            scheduleLabel.HorizontalOptions = LayoutOptions.Center;
            scheduleLabel.FontSize = 22;
            var scheduleTap = new TapGestureRecognizer();
            scheduleTap.Tapped += ScheduleLabel_Tapped;
            scheduleLabel.GestureRecognizers.Add(scheduleTap);
            shortcutsGrid.Children.Add(scheduleLabel);

            var attendanceLabel = new Label
            {
                FontFamily = regularFont,
                Text = "\uF1EA"
            };
            attendanceLabel.SetDynamicResource(VisualElement.StyleProperty, "whiteLabel");
            Grid.SetColumn(attendanceLabel, 1);
            attendanceLabel.VerticalOptions = LayoutOptions.Center;
            attendanceLabel.HorizontalOptions = LayoutOptions.Center;
            attendanceLabel.FontSize = 22;
            var attendanceTap = new TapGestureRecognizer();
            attendanceTap.Tapped += Attendance_Tapped;
            attendanceLabel.GestureRecognizers.Add(attendanceTap);
            shortcutsGrid.Children.Add(attendanceLabel);

            var chatGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(0.33, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.67, GridUnitType.Star) }
                },
                Padding = new Thickness(0),
                RowSpacing = 0
            };
            Grid.SetColumn(chatGrid, 2);

            var inboxCounterLabel = new Label();
            inboxCounterLabel.SetBinding(Label.TextProperty, new Binding("inboxCounter", BindingMode.OneWay));
            inboxCounterLabel.TextColor = Color.Red;
            inboxCounterLabel.FontSize = 14;
            inboxCounterLabel.HorizontalOptions = LayoutOptions.Center;
            inboxCounterLabel.Margin = new Thickness(30, 0, 0, 0);
            inboxCounterLabel.Padding = new Thickness(0);
            chatGrid.Children.Add(inboxCounterLabel);

            var chatLabel = new Label
            {
                FontFamily = regularFont,
                Text = "\uF075"
            };
            chatLabel.SetDynamicResource(VisualElement.StyleProperty, "whiteLabel");
            Grid.SetRow(chatLabel, 1);
            chatLabel.VerticalOptions = LayoutOptions.StartAndExpand;
            chatLabel.HorizontalOptions = LayoutOptions.Center;
            chatLabel.FontSize = 22;
            var chatTap = new TapGestureRecognizer();
            chatTap.Tapped += Chat_Tapped;
            chatLabel.GestureRecognizers.Add(chatTap);
            chatGrid.Children.Add(chatLabel);

            shortcutsGrid.Children.Add(chatGrid);
            headerGrid.Children.Add(shortcutsGrid);
            headerFrame.Content = headerGrid;
            mainGrid.Children.Add(headerFrame);

            // Today's schedule title
            var scheduleTitleStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10
            };
            Grid.SetRow(scheduleTitleStack, 1);

            var titleBar = new BoxView
            {
                HeightRequest = 40,
                WidthRequest = 6,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            scheduleTitleStack.Children.Add(titleBar);

            var scheduleTitleLabel = new Label
            {
                Text = "جدول اليوم",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            scheduleTitleLabel.SetDynamicResource(VisualElement.StyleProperty, "greenLabel");
            scheduleTitleLabel.FontAttributes = FontAttributes.Bold;
            scheduleTitleStack.Children.Add(scheduleTitleLabel);

            mainGrid.Children.Add(scheduleTitleStack);

            // Today's schedule list
            var scheduleList = new CollectionView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(scheduleList, 2);
            scheduleList.SetBinding(ItemsView.ItemsSourceProperty, new Binding("TodaySchedule", BindingMode.TwoWay));

            var scheduleEmptyStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 15,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var scheduleEmptyFrame = new Frame();
            scheduleEmptyFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");
            scheduleEmptyFrame.Padding = new Thickness(13);
            var scheduleEmptyLabel = new Label();
            if (Device.RuntimePlatform == Device.iOS)
                scheduleEmptyLabel.RotationY = 180;
            scheduleEmptyLabel.FontAttributes = FontAttributes.Bold;
            scheduleEmptyLabel.HorizontalOptions = LayoutOptions.Center;
            scheduleEmptyLabel.VerticalOptions = LayoutOptions.Start;
            scheduleEmptyLabel.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
            scheduleEmptyLabel.Text = "لايوجد جدول حاليًّا";
            scheduleEmptyFrame.Content = scheduleEmptyLabel;
            scheduleEmptyStack.Children.Add(scheduleEmptyFrame);
            scheduleList.EmptyView = scheduleEmptyStack;

            scheduleList.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 10 };
            scheduleList.ItemTemplate = new DataTemplate(new TodayScheduleItemTemplate { root = this }.LoadDataTemplate);
            mainGrid.Children.Add(scheduleList);

            // Student list popup
            StudentListPopup = new Grid
            {
                Margin = new Thickness(20, 10, 20, 5),
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(StudentListPopup, 2);

            var popupFrame = new Frame();
            popupFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");
            popupFrame.BorderColor = Color.LightGray;

            var popupGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(80, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(10, GridUnitType.Star) }
                }
            };

            StudentList = new CollectionView
            {
                SelectionMode = SelectionMode.Single
            };
            StudentList.SelectionChanged += StudentList_SelectionChanged;
            Grid.SetRow(StudentList, 0);
            StudentList.HorizontalOptions = LayoutOptions.FillAndExpand;
            StudentList.VerticalOptions = LayoutOptions.FillAndExpand;
            StudentList.SetDynamicResource(VisualElement.BackgroundColorProperty, "PageBackgroundColor");
            StudentList.SetBinding(ItemsView.ItemsSourceProperty, new Binding("Stu"));
            StudentList.VerticalScrollBarVisibility = ScrollBarVisibility.Always;

            var studentEmptyStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 15,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var studentEmptyFrame = new Frame();
            studentEmptyFrame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");
            studentEmptyFrame.Padding = new Thickness(13);
            var studentEmptyLabel = new Label();
            if (Device.RuntimePlatform == Device.iOS)
                studentEmptyLabel.RotationY = 180;
            studentEmptyLabel.FontAttributes = FontAttributes.Bold;
            studentEmptyLabel.HorizontalOptions = LayoutOptions.Center;
            studentEmptyLabel.VerticalOptions = LayoutOptions.Start;
            studentEmptyLabel.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
            studentEmptyLabel.Text = "لايوجد جدول حاليًّا";
            studentEmptyFrame.Content = studentEmptyLabel;
            studentEmptyStack.Children.Add(studentEmptyFrame);
            StudentList.EmptyView = studentEmptyStack;

            StudentList.ItemTemplate = LoadDataTemplate();
            popupGrid.Children.Add(StudentList);

            var popupButtonsStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetRow(popupButtonsStack, 1);

            var cancelButton = new Button { Text = "الغاء" };
            cancelButton.SetDynamicResource(VisualElement.StyleProperty, "GreenButton");
            cancelButton.Padding = new Thickness(5);
            cancelButton.Clicked += CancelClicked;
            popupButtonsStack.Children.Add(cancelButton);

            var sendButton = new Button
            {
                Text = "ارسال",
                Padding = new Thickness(5)
            };
            sendButton.SetDynamicResource(VisualElement.StyleProperty, "GreenButton");
            sendButton.Clicked += SendClicked;
            popupButtonsStack.Children.Add(sendButton);

            popupGrid.Children.Add(popupButtonsStack);
            popupFrame.Content = popupGrid;
            StudentListPopup.Children.Add(popupFrame);
            mainGrid.Children.Add(StudentListPopup);

            Content = mainGrid;
        }
    }
}
