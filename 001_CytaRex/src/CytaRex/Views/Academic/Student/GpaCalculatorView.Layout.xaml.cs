/*
 * Builds the GPA calculator page entirely in code: a term banner, a five-column course header, a
 * scrolling course list, a loading spinner, a calculate button and two boxes showing the current
 * and expected GPA. Every dynamic value comes from bindings against the page's binding context,
 * and the course rows are produced by LoadCourseTemplate. Grade entries and the inclusion switches
 * bind two-way, so user input is written back to each course item.
 */
using Xamarin.Forms;

namespace CytaRex.Views.Academic.Student
{
    public partial class GpaCalculatorView : BaseView
    {
        private Label term;
        private CollectionView courseList;
        private Label text1;
        private Label currentGPA;
        private Label text2;
        private Label GpaCAl;

        /// <summary>
        /// Views are added to the vertical stack in on-screen order. The whole stack is wrapped in
        /// a ScrollView, so the fixed-height course list scrolls inside a page that also scrolls.
        /// </summary>
        private void InitializeComponent()
        {
            this.SetDynamicResource(VisualElement.BackgroundColorProperty, "PageBackgroundColor");

            var stack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // Current term banner
            term = new Label { HorizontalOptions = LayoutOptions.Center };
            term.SetDynamicResource(VisualElement.StyleProperty, "whiteLabel");
            term.SetBinding(Label.TextProperty, "currenttermText");
            var termFrame = new Frame
            {
                Margin = 5,
                CornerRadius = 10,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Content = term
            };
            termFrame.SetDynamicResource(VisualElement.StyleProperty, "GradinateGreenFrame");
            stack.Children.Add(termFrame);

            var stepOne = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Text = "الخطوةالاولى:ادخل الدرجة المتوقعة لكل مادة"
            };
            stepOne.SetDynamicResource(VisualElement.StyleProperty, "greenLabel");
            stack.Children.Add(stepOne);

            // Course table header
            var header = new Grid
            {
                Padding = 10,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            header.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });

            var headerFrame = new Frame
            {
                CornerRadius = 10,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            headerFrame.SetDynamicResource(VisualElement.StyleProperty, "GradinateGreenFrame");
            headerFrame.SetDynamicResource(Frame.BorderColorProperty, "PrimaryColor");
            Grid.SetRow(headerFrame, 0);
            Grid.SetColumnSpan(headerFrame, 5);
            header.Children.Add(headerFrame);

            header.Children.Add(CreateHeaderLabel("اسم المادة", 0));
            header.Children.Add(CreateHeaderLabel("رمز المادة", 1));
            header.Children.Add(CreateHeaderLabel("الساعات", 2));
            header.Children.Add(CreateHeaderLabel("الدرجة", 3));
            header.Children.Add(CreateHeaderLabel(" استثناء", 4));
            stack.Children.Add(header);

            // Course list
            courseList = new CollectionView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Always,
                HeightRequest = 300
            };
            courseList.SetBinding(ItemsView.ItemsSourceProperty, "studentScheduleclear");

            var emptyLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "لايوجد جدول"
            };
            if (Device.RuntimePlatform == Device.iOS)
                emptyLabel.RotationY = 180;
            emptyLabel.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
            var emptyView = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 15,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            emptyView.Children.Add(emptyLabel);
            courseList.EmptyView = emptyView;
            courseList.ItemTemplate = new DataTemplate(LoadCourseTemplate);
            stack.Children.Add(courseList);

            var loading = new ActivityIndicator();
            loading.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");
            loading.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            stack.Children.Add(loading);

            var stepTwo = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Text = "الخطوةالثانية:اضغط على زر احسب المعدل "
            };
            stepTwo.SetDynamicResource(VisualElement.StyleProperty, "greenLabel");
            stack.Children.Add(stepTwo);

            var calculateButton = new Button
            {
                Text = "احسب المعدل ",
                Margin = new Thickness(5, 5, 5, 0)
            };
            calculateButton.SetDynamicResource(VisualElement.StyleProperty, "PrimaryButton");
            calculateButton.Clicked += GpaCalculation_clicked;
            stack.Children.Add(calculateButton);

            // Current and expected GPA
            var results = new Grid();
            results.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            results.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            results.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            text1 = new Label { Text = "المعدل الحالي " };
            currentGPA = new Label();
            currentGPA.SetBinding(Label.TextProperty, "CtotalGpa");
            results.Children.Add(CreateGpaFrame(0, text1, currentGPA));

            text2 = new Label { Text = "المعدل المتوقع " };
            GpaCAl = new Label();
            GpaCAl.SetBinding(Label.TextProperty, "tGpa");
            results.Children.Add(CreateGpaFrame(1, text2, GpaCAl));

            stack.Children.Add(results);

            Content = new ScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = stack
            };
        }

        /// <summary>
        /// Builds one course row; its bindings resolve against that row's item from
        /// studentScheduleclear.
        /// </summary>
        private object LoadCourseTemplate()
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(10) };
            foreach (var path in new[] { "TITLE", "COURSE", "CREDITHOURS" })
            {
                var label = new Label { VerticalOptions = LayoutOptions.Center };
                label.SetBinding(Label.TextProperty, path);
                label.SetDynamicResource(VisualElement.StyleProperty, "blackLabel");
                row.Children.Add(label);
            }
            var grade = new Entry { Placeholder = "0 -- 100", Keyboard = Keyboard.Numeric };
            // Two-way binding writes the typed grade back to the item's ExpectedGpa.
            grade.SetBinding(Entry.TextProperty, new Binding("ExpectedGpa", BindingMode.TwoWay));
            row.Children.Add(grade);
            var included = new Switch();
            included.SetBinding(Switch.IsToggledProperty, new Binding("IsCourseIncluded", BindingMode.TwoWay));
            row.Children.Add(included);
            return row;
        }

        /// <summary>
        /// Returns a small centred label placed in row 0 at the given column.
        /// </summary>
        private static Label CreateHeaderLabel(string text, int column)
        {
            var label = new Label
            {
                Text = text,
                FontSize = Device.GetNamedSize(NamedSize.Caption, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            label.SetDynamicResource(VisualElement.StyleProperty, "whiteLabel");
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, column);
            return label;
        }

        /// <summary>
        /// Places the title in row 0 and the bound value in row 1 of an inner grid. It then frames
        /// that grid and puts the frame in the given column of the results row.
        /// </summary>
        private static Frame CreateGpaFrame(int column, Label title, Label value)
        {
            title.HorizontalOptions = LayoutOptions.Center;
            title.SetDynamicResource(VisualElement.StyleProperty, "whiteLabel");
            Grid.SetRow(title, 0);

            value.HorizontalOptions = LayoutOptions.Center;
            value.SetDynamicResource(VisualElement.StyleProperty, "whiteLabel");
            Grid.SetRow(value, 1);

            var content = new Grid();
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            content.Children.Add(title);
            content.Children.Add(value);

            var frame = new Frame
            {
                Margin = 5,
                Padding = 5,
                HeightRequest = 65,
                CornerRadius = 10,
                Content = content
            };
            frame.SetDynamicResource(Frame.BorderColorProperty, "PrimaryColor");
            frame.SetDynamicResource(VisualElement.StyleProperty, "GradinateGreenFrame");
            Grid.SetRow(frame, 0);
            Grid.SetColumn(frame, column);
            return frame;
        }
    }
}
