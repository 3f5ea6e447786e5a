/*
 * Builds the item templates for the circulars-and-decisions lists in code. Both templates produce
 * the same frame holding a title label and a date label; only the binding paths differ. Label
 * styles are looked up by key, first in the view's resources and then in the application's.
 */
using Xamarin.Forms;

namespace CytaRex.Views.Employee
{
    public partial class CircularsAndDecisionsView : BaseView
    {
        /// <summary>
        /// The getter builds a new DataTemplate on each access, and every item created from it gets
        /// its own frame.
        /// </summary>
        private DataTemplate GeneralItemTemplate => new DataTemplate(() => CreateItemFrame("g_title", "g_date"));

        private DataTemplate TopicItemTemplate => new DataTemplate(() => CreateItemFrame("t_title", "t_date"));

        private Frame CreateItemFrame(string titlePath, string datePath)
        {
            var frame = new Frame
            {
                Padding = new Thickness(5)
            };
            // A dynamic resource re-applies the frame style if the "ContentFrame" entry is
            // replaced later.
            frame.SetDynamicResource(Frame.StyleProperty, "ContentFrame");

            var stack = new StackLayout();

            var titleLabel = new Label
            {
                Style = LookupStaticResource("blackLabel") as Style,
                Margin = new Thickness(5)
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding(titlePath, BindingMode.OneWay));
            stack.Children.Add(titleLabel);

            var dateLabel = new Label
            {
                Style = LookupStaticResource("blackLabel") as Style,
                Margin = new Thickness(5, 0, 0, 5),
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.End
            };
            dateLabel.SetBinding(Label.TextProperty, new Binding(datePath, BindingMode.OneWay));
            stack.Children.Add(dateLabel);

            frame.Content = stack;
            return frame;
        }

        private object LookupStaticResource(string key)
        {
            // View-level resources are checked first, so a view entry overrides an application
            // entry with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            var application = Xamarin.Forms.Application.Current;
            if (application?.Resources != null && application.Resources.TryGetValue(key, out value))
                return value;

            // A missing key yields null, and the "as Style" cast then leaves the label with its
            // default style.
            return null;
        }
    }
}
