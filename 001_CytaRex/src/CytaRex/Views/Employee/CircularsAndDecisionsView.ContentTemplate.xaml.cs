/*
 * Builds in code the card for one circular or decision: a styled frame holding a stack of two
 * labels bound to the item's g_title and g_date. StaticResource finds the label style in the
 * page's resources first, then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Employee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircularsAndDecisionsView : BaseView
    {
        private object ContentTemplate()
        {
            var frame = new Frame
            {
                Padding = 5,
            };
            // Set as a dynamic resource, so the frame restyles if the ContentFrame entry is later
            // replaced.
            frame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");
            var layout = new StackLayout();
            var title = new Label()
            {
                Style = (Style)StaticResource("blackLabel"),
                Margin = 5
            };
            title.SetBinding(Label.TextProperty, new Binding { Mode = BindingMode.TwoWay, Path = "g_title" });
            layout.Children.Add(title);
            var date = new Label()
            {
                Style = (Style)StaticResource("blackLabel"),
                Margin = new Thickness(5, 0, 0, 5),
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.End
            };
            // Both paths resolve against each item's binding context.
            date.SetBinding(Label.TextProperty, new Binding { Mode = BindingMode.TwoWay, Path = "g_date" });
            layout.Children.Add(date);
            frame.Content = layout;
            return frame;
        }

        private object StaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // Reached when the page has no dictionary or lacks the key.
            return Application.Current.Resources[key];
        }
    }
}
