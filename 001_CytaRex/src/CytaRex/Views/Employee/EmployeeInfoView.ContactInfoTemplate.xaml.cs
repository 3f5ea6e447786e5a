/*
 * Builds the contact-information item template for the employee info view, a two-column,
 * right-to-left grid with work phone and email rows. Each time the template is inflated, the
 * factory lambda creates a fresh grid whose value labels bind to the item's WORKPHONE and EMAIL
 * properties. Gray one-pixel lines underline only the phone row.
 */
using Xamarin.Forms;
using CytaRex.Localization.Employee;

namespace CytaRex.Views.Employee
{
    public partial class EmployeeInfoView : BaseView
    {
        #region Private Methodes

        DataTemplate CreateContactInfoTemplate()
        {
            // The factory runs once per inflated item, so no control is shared between items.
            return new DataTemplate(() =>
            {
                // With RightToLeft flow, column 0 (titles) renders on the right and column 1
                // (values) on the left. The two star columns split the width equally.
                Grid grid = new Grid
                {
                    RowDefinitions = { new RowDefinition { Height = GridLength.Auto },
                                       new RowDefinition { Height = GridLength.Auto }
                    },
                    Margin = new Thickness(10, 10, 10, 10),
                    FlowDirection = FlowDirection.RightToLeft,
                    ColumnSpacing = 0,
                    ColumnDefinitions = { new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)},
                                          new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)}
                    }
                };

                Label phoneTitleLbl = new Label
                {
                    Text = LocalEmployeeInfo.LBLWPhoneNo,
                    Margin = new Thickness(0, 10, 0, 10)
                };
                Grid.SetColumn(phoneTitleLbl, 0);
                Grid.SetRow(phoneTitleLbl, 0);
                // The style is resolved by key at runtime and reapplied if the resource changes.
                phoneTitleLbl.SetDynamicResource(StyleProperty, "primarylabel");
                grid.Children.Add(phoneTitleLbl);

                // With no row or column set, this line sits in row 0, column 0. EndAndExpand
                // pushes it to the bottom of that row, under the phone title.
                BoxView titleLine = new BoxView
                {
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Opacity = 1
                };
                titleLine.SetDynamicResource(StyleProperty, "BoxViewStyle");
                // Set after the dynamic style so this local value takes precedence over any Color
                // in that style.
                titleLine.Color = Color.Gray;
                grid.Children.Add(titleLine);

                Label phoneValueLbl = new Label();
                // OneWay copies WORKPHONE from the item's binding context into the label and never
                // writes back.
                phoneValueLbl.SetBinding(Label.TextProperty, new Binding("WORKPHONE", BindingMode.OneWay));
                Grid.SetColumn(phoneValueLbl, 1);
                Grid.SetRow(phoneValueLbl, 0);
                phoneValueLbl.Margin = new Thickness(0, 10, 0, 10);
                phoneValueLbl.SetDynamicResource(StyleProperty, "grayLabel");
                grid.Children.Add(phoneValueLbl);

                BoxView valueLine = new BoxView
                {
                    HeightRequest = 1,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Opacity = 1,
                    Color = Color.Gray
                };
                // The row defaults to 0, so this line underlines the phone value, not the email
                // row.
                Grid.SetColumn(valueLine, 1);
                grid.Children.Add(valueLine);

                Label emailTitleLbl = new Label
                {
                    Text = LocalEmployeeInfo.LBLEmail
                };
                emailTitleLbl.SetDynamicResource(StyleProperty, "primarylabel");
                emailTitleLbl.Margin = new Thickness(0, 10, 0, 10);
                Grid.SetColumn(emailTitleLbl, 0);
                Grid.SetRow(emailTitleLbl, 1);
                grid.Children.Add(emailTitleLbl);

                Label emailValueLbl = new Label();
                emailValueLbl.SetBinding(Label.TextProperty, new Binding("EMAIL", BindingMode.OneWay));
                emailValueLbl.SetDynamicResource(StyleProperty, "grayLabel");
                emailValueLbl.Margin = new Thickness(0, 10, 0, 10);
                Grid.SetColumn(emailValueLbl, 1);
                Grid.SetRow(emailValueLbl, 1);
                grid.Children.Add(emailValueLbl);

                return grid;
            });
        }

        #endregion
    }
}
