/*
 * Builds, in code, a two-column grid that shows an employee's contact details as six caption and
 * value rows. LoadContactInfoTemplate puts localized captions in column 0 and data-bound values in
 * column 1, using the three factory helpers to create and place each cell. A thin gray line is
 * drawn under both cells of the first five rows. Because the grid flows right to left, column 0
 * appears on the right.
 */
using CytaRex.Localization.Employee;
using CytaRex.ViewModels.Employee;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Employee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeInfoView : BaseView
    {
        /// <summary>
        /// The returned grid holds no data of its own: every value label resolves its path against
        /// whatever BindingContext the grid inherits from where it is placed.
        /// </summary>
        private static Grid LoadContactInfoTemplate()
        {
            var grid = new Grid
            {
                Margin = new Thickness(10),
                FlowDirection = FlowDirection.RightToLeft,
                ColumnSpacing = 0
            };
            // The type converters parse the same strings XAML would accept, giving six rows sized
            // to their content and two columns that split the width equally.
            grid.SetValue(Grid.RowDefinitionsProperty, new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto,Auto,Auto,Auto,Auto"));
            grid.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*,*"));

            // Each row follows the same order: caption, its separator, value, then its separator,
            // all given the same row index.
            grid.Children.Add(CreateCaptionLabel(LocalEmployeeInfo.LBLCity, 0));
            var firstSeparator = CreateSeparator(0, 0);
            firstSeparator.SetDynamicResource(VisualElement.StyleProperty, "BoxViewStyle");
            grid.Children.Add(firstSeparator);
            grid.Children.Add(CreateValueLabel("CITY", 0));
            grid.Children.Add(CreateSeparator(1, 0));

            grid.Children.Add(CreateCaptionLabel(LocalEmployeeInfo.LBLDistrict, 1));
            grid.Children.Add(CreateSeparator(0, 1));
            grid.Children.Add(CreateValueLabel("NEIGHBORHOOD", 1));
            grid.Children.Add(CreateSeparator(1, 1));

            grid.Children.Add(CreateCaptionLabel(LocalEmployeeInfo.LBLStreet, 2));
            grid.Children.Add(CreateSeparator(0, 2));
            grid.Children.Add(CreateValueLabel("STREET", 2));
            grid.Children.Add(CreateSeparator(1, 2));

            grid.Children.Add(CreateCaptionLabel(LocalEmployeeInfo.LBLHPhoneNo, 3));
            grid.Children.Add(CreateSeparator(0, 3));
            grid.Children.Add(CreateValueLabel("PHONENO", 3));
            grid.Children.Add(CreateSeparator(1, 3));

            grid.Children.Add(CreateCaptionLabel(LocalEmployeeInfo.LBLMobile, 4));
            grid.Children.Add(CreateSeparator(0, 4));
            grid.Children.Add(CreateValueLabel("MOBILENO", 4));
            grid.Children.Add(CreateSeparator(1, 4));

            // The email row is last and gets no separators.
            grid.Children.Add(CreateCaptionLabel(LocalEmployeeInfo.LBLEmail, 5));
            grid.Children.Add(CreateValueLabel("ALTEMAIL", 5));

            return grid;
        }

        /// <summary>
        /// The style is set as a dynamic resource, so it is looked up in the resource dictionaries
        /// at run time and follows later changes to them.
        /// </summary>
        private static Label CreateCaptionLabel(string text, int row)
        {
            var label = new Label
            {
                Text = text,
                Margin = new Thickness(0, 10)
            };
            label.SetDynamicResource(VisualElement.StyleProperty, "primarylabel");
            Grid.SetColumn(label, 0);
            Grid.SetRow(label, row);
            return label;
        }

        private static Label CreateValueLabel(string path, int row)
        {
            var label = new Label
            {
                Margin = new Thickness(0, 10)
            };
            // The path names a property on the inherited binding context, for example CITY in row
            // 0.
            label.SetBinding(Label.TextProperty, new Binding(path, BindingMode.TwoWay));
            label.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
            Grid.SetColumn(label, 1);
            Grid.SetRow(label, row);
            return label;
        }

        private static BoxView CreateSeparator(int column, int row)
        {
            var separator = new BoxView
            {
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Opacity = 1,
                Color = Color.Gray
            };
            Grid.SetColumn(separator, column);
            Grid.SetRow(separator, row);
            return separator;
        }
    }
}
