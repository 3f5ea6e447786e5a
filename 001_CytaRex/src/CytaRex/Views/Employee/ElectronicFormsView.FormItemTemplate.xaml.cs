/*
 * Builds the item template for a list of electronic forms in code. Each item is a styled card
 * holding a grid with five rows, each pairing a localized caption with a value label. Value labels
 * are bound by property path to the item shown. Styles are applied as dynamic resources, so they
 * are looked up by key in the resource dictionaries at runtime.
 */
using CytaRex.Localization.Employee;
using Xamarin.Forms;

namespace CytaRex.Views.Employee
{
    public partial class ElectronicFormsView : BaseView
    {
        private static DataTemplate CreateElectronicFormTemplate()
        {
            // The factory delegate runs once for each item the list creates, so every item gets
            // its own card and labels instead of sharing one visual tree.
            return new DataTemplate(CreateElectronicFormCard);
        }

        private static object CreateElectronicFormCard()
        {
            var grid = new Grid
            {
                Margin = new Thickness(10),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            // Rows 0 to 4 match the five Auto rows declared above. Each path string must name a
            // property on the bound item, or that value label stays empty.
            AddField(grid, 0, ElectronicForms.SERVICEID, "SERVICEID");
            AddField(grid, 1, ElectronicForms.DESCRIPTIONFORM, "DESCRIPTIONFORM");
            AddField(grid, 2, ElectronicForms.USERRECIEVERNO, "USERRECIEVERNO");
            AddField(grid, 3, ElectronicForms.DESCRIPTION, "DESCRIPTION");
            AddField(grid, 4, ElectronicForms.SERVICEWFDATE, "SERVICEWFDATE");

            var card = new Frame();
            card.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");
            // With zero padding, the grid's 10-unit margin alone sets the space inside the card.
            card.Padding = new Thickness(0);
            card.Content = grid;
            return card;
        }

        private static void AddField(Grid grid, int row, string caption, string path)
        {
            var captionLabel = new Label { Text = caption };
            captionLabel.SetDynamicResource(VisualElement.StyleProperty, "greenLabel");
            grid.Children.Add(captionLabel, 0, row);

            var valueLabel = new Label();
            // The binding has no explicit source, so it uses the BindingContext the card inherits
            // from the list, which is the current item.
            valueLabel.SetBinding(Label.TextProperty, path);
            valueLabel.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
            grid.Children.Add(valueLabel, 1, row);
        }
    }
}
