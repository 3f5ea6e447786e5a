/*
 * Builds the row template for the student list on the doctor's course details page, and looks up
 * resources with a page-first, then application-wide fallback. Each row is a horizontal strip with
 * an icon label and a name label bound to the item's STUDENT_NAME. A "Selected" visual state
 * recolours the name through a per-row name scope.
 */
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using CytaRex.ViewModels.Academic;

namespace CytaRex.Views.Academic
{
    public partial class CourseDetailsDoctorView : ContentPage
    {
        private DataTemplate CreateStudentItemTemplate()
        {
            // The factory runs once per displayed item, so every row gets its own layout, labels
            // and name scope rather than sharing instances.
            return new DataTemplate(() =>
            {
                var studentItem = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 2,
                    Padding = new Thickness(10),
                    Margin = new Thickness(2)
                };
                // A dynamic resource keeps the background in step if "SecondaryColor" is replaced
                // at runtime.
                studentItem.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecondaryColor");

                // Each row needs its own name scope so the Selected state's TargetName setter can
                // resolve "SelectedStudent1" within this row only.
                Xamarin.Forms.Internals.INameScope nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(studentItem, nameScope);

                var selectedStudentIcon = new Label
                {
                    StyleId = "SelectedStudenticon",
                    Padding = new Thickness(8, 2, 2, 2),
                    FontFamily = FindResource("RegularFont") as string,
                    Text = "\uF007",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Fill,
                    LineBreakMode = LineBreakMode.WordWrap,
                    HorizontalTextAlignment = TextAlignment.Start
                };
                selectedStudentIcon.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
                Grid.SetColumn(selectedStudentIcon, 0);
                // The name registered here must match the string used by any setter's TargetName.
                nameScope.RegisterName("SelectedStudenticon", selectedStudentIcon);

                var selectedStudentName = new Label
                {
                    StyleId = "SelectedStudent1",
                    Padding = new Thickness(2),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Fill,
                    LineBreakMode = LineBreakMode.WordWrap,
                    HorizontalTextAlignment = TextAlignment.Start
                };
                selectedStudentName.SetDynamicResource(VisualElement.StyleProperty, "grayLabel");
                // The binding resolves against the row's BindingContext, which is the list item.
                selectedStudentName.SetBinding(Label.TextProperty, new Binding("STUDENT_NAME"));
                Grid.SetColumn(selectedStudentName, 0);
                nameScope.RegisterName("SelectedStudent1", selectedStudentName);

                var commonStates = new VisualStateGroup { Name = "CommonStates" };
                commonStates.States.Add(new VisualState { Name = "Normal" });
                // Entering Selected makes the row background transparent and the name green. The
                // empty Normal state lets both values revert when selection leaves.
                var selectedState = new VisualState { Name = "Selected" };
                selectedState.Setters.Add(new Setter
                {
                    Property = VisualElement.BackgroundColorProperty,
                    Value = Color.Transparent
                });
                // This lookup fails unless the name was registered in this row's scope.
                selectedState.Setters.Add(new Setter
                {
                    TargetName = "SelectedStudent1",
                    Property = Label.TextColorProperty,
                    Value = Color.Green
                });
                commonStates.States.Add(selectedState);
                VisualStateManager.GetVisualStateGroups(studentItem).Add(commonStates);

                studentItem.Children.Add(selectedStudentIcon);
                studentItem.Children.Add(selectedStudentName);
                return studentItem;
            });
        }

        /// <summary>
        /// Page resources shadow application ones with the same key. A key missing from both yields
        /// null, so the font cast above also gives null.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
