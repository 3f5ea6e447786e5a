/*
 * Builds the forms page in code; the follow list, permission form and loading frame share grid row
 * 2, each shown through an IsVisible binding.
 */
using CytaRex.Localization.Employee;
using CytaRex.Views.Common;
using Xamarin.Forms;

namespace CytaRex.Views.Employee
{
    public partial class ElectronicFormsView : BaseView
    {
        private Picker typePicker;
        private Frame LoadingIndicatorFrame;

        private void InitializeComponent()
        {
            FlowDirection = FlowDirection.RightToLeft;
            SetDynamicResource(BackgroundColorProperty, "PageBackgroundColor");

            var scrollView = new ScrollView();
            var mainLayout = new StackLayout();
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Header
            var headerFrame = new Frame
            {
                Margin = new Thickness(10),
                CornerRadius = 10f,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(headerFrame, 0);
            headerFrame.SetDynamicResource(StyleProperty, "GradinateGreenFrame");
            headerFrame.Content = new Label
            {
                Text = ElectronicForms.Forms,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 18d,
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold
            };
            grid.Children.Add(headerFrame);

            // Tab buttons
            var buttonsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(10, 0)
            };
            Grid.SetRow(buttonsLayout, 1);
            var permissionButton = new Button
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = ElectronicForms.ButPermission
            };
            permissionButton.SetBinding(StyleProperty, "PermissionBtnStyle");
            permissionButton.SetBinding(Button.CommandProperty, "ButPermissionCommand", BindingMode.TwoWay);
            buttonsLayout.Children.Add(permissionButton);
            var followButton = new Button
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = ElectronicForms.ButFollow
            };
            followButton.SetBinding(StyleProperty, "FollowBtnStyle");
            followButton.SetBinding(Button.CommandProperty, "ButFollowCommand", BindingMode.TwoWay);
            buttonsLayout.Children.Add(followButton);
            grid.Children.Add(buttonsLayout);

            // Follow list
            var historyLayout = new StackLayout
            {
                Margin = new Thickness(10)
            };
            Grid.SetRow(historyLayout, 2);
            historyLayout.SetBinding(IsVisibleProperty, "FollowList");
            var historyView = new CollectionView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            historyView.SetBinding(ItemsView.ItemsSourceProperty, "History", BindingMode.TwoWay);
            var emptyLabel = new Label
            {
                RotationY = Device.RuntimePlatform == Device.iOS ? 180d : 0d,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            emptyLabel.SetDynamicResource(StyleProperty, "grayLabel");
            emptyLabel.Text = "لا يوجد طلبات";
            var emptyLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 15d,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            emptyLayout.Children.Add(emptyLabel);
            historyView.EmptyView = emptyLayout;
            historyView.ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                ItemSpacing = 10d
            };
            historyView.ItemTemplate = CreateElectronicFormTemplate();
            historyLayout.Children.Add(historyView);
            grid.Children.Add(historyLayout);

            // Permission form
            var permissionLayout = new StackLayout
            {
                Margin = new Thickness(10),
                Orientation = StackOrientation.Vertical
            };
            Grid.SetRow(permissionLayout, 2);
            permissionLayout.SetBinding(IsVisibleProperty, "Permissionlist");

            var typeLabel = new Label { Text = ElectronicForms.TypePer };
            typeLabel.SetDynamicResource(StyleProperty, "greenLabel");
            permissionLayout.Children.Add(typeLabel);

            var picker = new Picker();
            picker.SetDynamicResource(StyleProperty, "Picker");
            picker.Title = "نوع الإستئذان";
            picker.FontFamily = "Pro-Regular";
            picker.HorizontalTextAlignment = TextAlignment.Center;
            picker.SetBinding(Picker.SelectedIndexProperty, "PickerIndex", BindingMode.TwoWay);
            picker.ItemsSource = new string[]
            {
                "استئذان بداية الدوام",
                "استئذان خلال اوقات الدوام",
                "استئذان الخروج"
            };
            permissionLayout.Children.Add(picker);

            var dateLabel = new Label { Text = ElectronicForms.DatePer };
            dateLabel.SetDynamicResource(StyleProperty, "greenLabel");
            permissionLayout.Children.Add(dateLabel);

            var dateLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(10)
            };
            var dayEntry = new Entry { Placeholder = ElectronicForms.day };
            dayEntry.SetDynamicResource(StyleProperty, "EntryWhiteAndDarkGray");
            dayEntry.SetBinding(Entry.TextProperty, "day");
            dayEntry.HorizontalOptions = LayoutOptions.CenterAndExpand;
            dayEntry.WidthRequest = 60d;
            dayEntry.Keyboard = Keyboard.Numeric;
            dayEntry.MaxLength = 2;
            dateLayout.Children.Add(dayEntry);
            var monthEntry = new Entry { Placeholder = ElectronicForms.month };
            monthEntry.SetDynamicResource(StyleProperty, "EntryWhiteAndDarkGray");
            monthEntry.SetBinding(Entry.TextProperty, "month");
            monthEntry.HorizontalOptions = LayoutOptions.CenterAndExpand;
            monthEntry.WidthRequest = 60d;
            monthEntry.Keyboard = Keyboard.Numeric;
            monthEntry.MaxLength = 2;
            dateLayout.Children.Add(monthEntry);
            var yearEntry = new Entry { Placeholder = ElectronicForms.year };
            yearEntry.SetDynamicResource(StyleProperty, "EntryWhiteAndDarkGray");
            yearEntry.SetBinding(Entry.TextProperty, "year");
            yearEntry.HorizontalOptions = LayoutOptions.CenterAndExpand;
            yearEntry.WidthRequest = 150d;
            yearEntry.Keyboard = Keyboard.Numeric;
            yearEntry.MaxLength = 4;
            dateLayout.Children.Add(yearEntry);
            permissionLayout.Children.Add(dateLayout);

            var timeLabel = new Label { Text = ElectronicForms.Timeper };
            timeLabel.SetDynamicResource(StyleProperty, "greenLabel");
            permissionLayout.Children.Add(timeLabel);

            var timeLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(5)
            };
            var fromLabel = new Label
            {
                FontSize = 15d,
                Text = ElectronicForms.from
            };
            fromLabel.SetDynamicResource(StyleProperty, "greenLabel");
            fromLabel.VerticalOptions = LayoutOptions.Center;
            fromLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            timeLayout.Children.Add(fromLabel);
            var fromEntry = new Entry { Placeholder = "08:00" };
            fromEntry.SetBinding(IsEnabledProperty, "IsEnableFrom");
            fromEntry.SetBinding(Entry.TextProperty, "outTimeString");
            fromEntry.HorizontalOptions = LayoutOptions.CenterAndExpand;
            fromEntry.SetDynamicResource(StyleProperty, "EntryWhiteAndDarkGray");
            timeLayout.Children.Add(fromEntry);
            var toLabel = new Label
            {
                FontSize = 15d,
                Text = ElectronicForms.to
            };
            toLabel.SetDynamicResource(StyleProperty, "greenLabel");
            toLabel.VerticalOptions = LayoutOptions.Center;
            toLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            timeLayout.Children.Add(toLabel);
            var toEntry = new Entry { Placeholder = "14:30" };
            toEntry.SetBinding(IsEnabledProperty, "IsEnableTo");
            toEntry.SetBinding(Entry.TextProperty, "inTimeString");
            toEntry.HorizontalOptions = LayoutOptions.CenterAndExpand;
            toEntry.SetDynamicResource(StyleProperty, "EntryWhiteAndDarkGray");
            timeLayout.Children.Add(toEntry);
            permissionLayout.Children.Add(timeLayout);

            var noteLabel = new Label { Text = ElectronicForms.Note };
            noteLabel.SetDynamicResource(StyleProperty, "greenLabel");
            permissionLayout.Children.Add(noteLabel);

            var noteEditor = new Editor
            {
                WidthRequest = 200d,
                HeightRequest = 120d
            };
            noteEditor.SetDynamicResource(StyleProperty, "EditorWhiteAndDarkGray");
            noteEditor.SetBinding(Editor.TextProperty, "Note", BindingMode.TwoWay);
            permissionLayout.Children.Add(noteEditor);

            var sendButton = new Button { Text = ElectronicForms.Send };
            sendButton.SetDynamicResource(StyleProperty, "GreenButton");
            sendButton.SetBinding(Button.CommandProperty, "Send");
            permissionLayout.Children.Add(sendButton);
            grid.Children.Add(permissionLayout);

            // Loading indicator
            var loadingFrame = new Frame();
            Grid.SetRow(loadingFrame, 2);
            loadingFrame.Style = (Style)Application.Current.Resources["LoadingFrame"];
            loadingFrame.VerticalOptions = LayoutOptions.Start;
            loadingFrame.SetBinding(IsVisibleProperty, "IsLoading", BindingMode.TwoWay);
            loadingFrame.Content = new LoadingIndicatorView();
            grid.Children.Add(loadingFrame);

            typePicker = picker;
            LoadingIndicatorFrame = loadingFrame;

            mainLayout.Children.Add(grid);
            scrollView.Content = mainLayout;
            Content = scrollView;
        }
    }
}
