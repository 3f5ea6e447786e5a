/*
 * Builds in code a right-to-left grid for work contact details. Labels sit in column 0 and
 * editable entries in column 1. Each entry is bound two-way to the first item of workInfo on the
 * inherited binding context, and is enabled only while IsEnabledWork is true. Thin gray lines
 * underline the phone row.
 */
using CytaRex.Localization.Employee;
using Xamarin.Forms;

namespace CytaRex.Views.Employee
{
    public partial class EmployeeInfoView : BaseView
    {
        /// <summary>
        /// Constructs a new grid on every call and returns it as object.
        /// </summary>
        private object LoadDataTemplate(object[] parentValues)
        {
            // With RightToLeft flow, column 0 is drawn on the right, and the two 0.5 star widths
            // split the width evenly.
            var grid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto } },
                Margin = 10,
                FlowDirection = FlowDirection.RightToLeft,
                ColumnSpacing = 0,
                ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) } },
            };

            var phoneLabel = new Label { Text = LocalEmployeeInfo.LBLWPhoneNo, Margin = new Thickness(0, 10) };
            phoneLabel.SetDynamicResource(VisualElement.StyleProperty, "primarylabel");
            Grid.SetColumn(phoneLabel, 0);
            Grid.SetRow(phoneLabel, 0);
            grid.Children.Add(phoneLabel);

            // No row or column is set, so the line defaults to row 0, column 0. EndAndExpand with
            // a height of 1 pins it to the bottom of that cell, under the phone label.
            var phoneLabelLine = new BoxView { HeightRequest = 1, VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Opacity = 1 };
            phoneLabelLine.SetDynamicResource(VisualElement.StyleProperty, "BoxViewStyle");
            // Set after the dynamic style, this local color takes precedence over any color the
            // style sets.
            phoneLabelLine.Color = Color.Gray;
            grid.Children.Add(phoneLabelLine);

            var phoneEntry = new Entry { Placeholder = "التحويلة" };
            // The indexed path reads and writes the first element of workInfo.
            phoneEntry.SetBinding(Entry.TextProperty, new Binding("workInfo[0].WORKPHONE", BindingMode.TwoWay));
            phoneEntry.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsEnabledWork"));
            phoneEntry.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
            phoneEntry.Margin = new Thickness(0, 5);
            Grid.SetColumn(phoneEntry, 1);
            Grid.SetRow(phoneEntry, 0);
            grid.Children.Add(phoneEntry);

            // The row defaults to 0, so this line underlines only the phone entry; the email row
            // gets none.
            var phoneEntryLine = new BoxView { HeightRequest = 1, VerticalOptions = LayoutOptions.EndAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Opacity = 1, Color = Color.Gray };
            Grid.SetColumn(phoneEntryLine, 1);
            grid.Children.Add(phoneEntryLine);

            var emailLabel = new Label { Text = LocalEmployeeInfo.LBLEmail };
            emailLabel.SetDynamicResource(VisualElement.StyleProperty, "primarylabel");
            emailLabel.Margin = new Thickness(0, 10);
            Grid.SetColumn(emailLabel, 0);
            Grid.SetRow(emailLabel, 1);
            grid.Children.Add(emailLabel);

            // The transparent placeholder color keeps the hint text invisible.
            var emailEntry = new Entry { Placeholder = "Example@university.example", PlaceholderColor = Color.Transparent };
            emailEntry.SetBinding(Entry.TextProperty, new Binding("workInfo[0].Email", BindingMode.TwoWay));
            emailEntry.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsEnabledWork"));
            emailEntry.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
            emailEntry.Margin = new Thickness(0, 5);
            Grid.SetColumn(emailEntry, 1);
            Grid.SetRow(emailEntry, 1);
            grid.Children.Add(emailEntry);

            return grid;
        }
    }
}
