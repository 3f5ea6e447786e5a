/*
 * Builds the personal contact section of the employee info view in code: a right-to-left,
 * two-column grid with six rows, each pairing a localized label with an entry. Entries bind to
 * properties of the first item in the binding context's personalInfo collection and are all
 * enabled or disabled together through IsEnabledPersonal. The two helpers position each control by
 * row and add it to the grid, so rows 0 to 5 must stay matched to the six row definitions.
 */
using Xamarin.Forms;
using CytaRex.Localization.Employee;

namespace CytaRex.Views.Employee
{
    public partial class EmployeeInfoView : BaseView
    {
        private static object CreatePersonalInfoTemplate()
        {
            var grid = new Grid
            {
                Margin = new Thickness(10),
                FlowDirection = FlowDirection.RightToLeft,
                ColumnSpacing = 0
            };
            // One auto-height row per field; adding a field means raising this count and using the
            // next row index.
            for (int i = 0; i < 6; i++)
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Two equal star columns; under RightToLeft, column 0 with the labels renders on the
            // right.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            AddFieldLabel(grid, LocalEmployeeInfo.LBLCity, 0);
            var citySeparator = CreateSeparator(0, 0);
            // Only this first separator receives the BoxViewStyle dynamic resource.
            citySeparator.SetDynamicResource(VisualElement.StyleProperty, "BoxViewStyle");
            grid.Children.Add(citySeparator);
            AddFieldEntry(grid, "جدة", "personalInfo[0].CITY", BindingMode.TwoWay, 0);
            grid.Children.Add(CreateSeparator(1, 0));

            AddFieldLabel(grid, LocalEmployeeInfo.LBLDistrict, 1);
            grid.Children.Add(CreateSeparator(0, 1));
            // District and street pass BindingMode.Default, so they follow the Text property's
            // default direction instead of explicit TwoWay.
            AddFieldEntry(grid, "السليمانية", "personalInfo[0].NEIGHBORHOOD", BindingMode.Default, 1);
            grid.Children.Add(CreateSeparator(1, 1));

            AddFieldLabel(grid, LocalEmployeeInfo.LBLStreet, 2);
            grid.Children.Add(CreateSeparator(0, 2));
            AddFieldEntry(grid, "الشيخ عبدالله الخياط", "personalInfo[0].STREET", BindingMode.Default, 2);
            grid.Children.Add(CreateSeparator(1, 2));

            AddFieldLabel(grid, LocalEmployeeInfo.LBLHPhoneNo, 3);
            grid.Children.Add(CreateSeparator(0, 3));
            AddFieldEntry(grid, "01(1-7)XXXXXXX", "personalInfo[0].PHONENO", BindingMode.TwoWay, 3);
            grid.Children.Add(CreateSeparator(1, 3));

            AddFieldLabel(grid, LocalEmployeeInfo.LBLMobile, 4);
            grid.Children.Add(CreateSeparator(0, 4));
            AddFieldEntry(grid, "05XXXXXXXX", "personalInfo[0].MOBILENO", BindingMode.TwoWay, 4);
            grid.Children.Add(CreateSeparator(1, 4));

            // The last row adds no separators before or after its entry.
            AddFieldLabel(grid, LocalEmployeeInfo.LBLEmail, 5);
            AddFieldEntry(grid, "Example@university.example", "personalInfo[0].ALTEMAIL", BindingMode.TwoWay, 5);

            return grid;
        }

        private static void AddFieldLabel(Grid grid, string text, int row)
        {
            var label = new Label
            {
                Text = text,
                Margin = new Thickness(0, 10)
            };
            // A dynamic resource is resolved by key at runtime, so the style follows later changes
            // to that resource.
            label.SetDynamicResource(VisualElement.StyleProperty, "primarylabel");
            Grid.SetColumn(label, 0);
            Grid.SetRow(label, row);
            grid.Children.Add(label);
        }

        private static void AddFieldEntry(Grid grid, string placeholder, string path, BindingMode mode, int row)
        {
            var entry = new Entry
            {
                Placeholder = placeholder,
                Margin = new Thickness(0, 5)
            };
            entry.SetBinding(Entry.TextProperty, new Binding(path, mode));
            // The relative path resolves against the same binding context as the text binding.
            entry.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsEnabledPersonal"));
            entry.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
            Grid.SetColumn(entry, 1);
            Grid.SetRow(entry, row);
            grid.Children.Add(entry);
        }
    }
}
