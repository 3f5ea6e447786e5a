/*
 * Builds the view for one entry of a schedule list: a styled Frame holding a vertical stack with a
 * bound title, a row of icon-and-value pairs for section, course, building and room, a start–end
 * time row, and one button. Values arrive through bindings on upper-case property names, resolved
 * against whatever BindingContext the item is given. The nested template reaches its owning page
 * through root, which supplies both the page resource dictionary and the button's click handler.
 * Each LoadDataTemplate call builds a fresh, independent tree, and fixed resources are read once
 * during that call through GetStaticResource.
 */
#pragma warning disable
using global::Xamarin.Forms;

namespace CytaRex.Views.Academic.Doctor {
    public partial class DoctorMainPageView : global::Xamarin.Forms.ContentPage {
        private sealed partial class TodayScheduleItemTemplate {
            /// <summary>
            /// Owning page; must be set before LoadDataTemplate runs, since the first resource
            /// lookup and the Clicked subscription both dereference it and would throw on null.
            /// </summary>
            internal DoctorMainPageView root;

            /// <summary>
            /// Returns object so the result can be handed to a DataTemplate loader; each call
            /// yields a new Frame, so list items never share controls.
            /// </summary>
            internal object LoadDataTemplate() {
                Frame frame = new Frame();
                // Dynamic resource: a later replacement of the "ContentFrame" entry restyles
                // frames already on screen.
                frame.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");

                StackLayout contentLayout = new StackLayout();
                contentLayout.Orientation = StackOrientation.Vertical;
                contentLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
                // Flow direction is inherited by descendants that keep the default, so the
                // horizontal info and time rows below also lay out from right to left.
                contentLayout.FlowDirection = FlowDirection.RightToLeft;

                StackLayout titleLayout = new StackLayout();
                titleLayout.Orientation = StackOrientation.Vertical;
                titleLayout.HorizontalOptions = LayoutOptions.FillAndExpand;

                Label titleLabel = new Label();
                // Binding by path only, so a BindingContext without TITLE leaves the label empty
                // rather than failing.
                titleLabel.SetBinding(Label.TextProperty, "TITLE");
                titleLabel.FontSize = 15;
                titleLabel.FontAttributes = FontAttributes.Bold;
                // Unlike the other value labels, which assign Style once from GetStaticResource,
                // the title tracks later changes to "scheduleLabels".
                titleLabel.SetDynamicResource(VisualElement.StyleProperty, "scheduleLabels");
                titleLabel.LineBreakMode = LineBreakMode.WordWrap;
                titleLabel.HorizontalTextAlignment = TextAlignment.Center;
                titleLayout.Children.Add(titleLabel);
                contentLayout.Children.Add(titleLayout);

                StackLayout infoLayout = new StackLayout();
                infoLayout.Orientation = StackOrientation.Horizontal;
                infoLayout.HorizontalOptions = LayoutOptions.CenterAndExpand;

                Label sectionIcon = new Label();
                sectionIcon.VerticalOptions = LayoutOptions.Center;
                sectionIcon.Text = "\uF63D";
                // A missing "SolidFont" key makes GetStaticResource return null, and the cast
                // leaves FontFamily null, so the glyph falls back to the default font instead of
                // throwing.
                sectionIcon.FontFamily = (string)GetStaticResource("SolidFont");
                sectionIcon.SetDynamicResource(Label.TextColorProperty, "GrayColor");
                infoLayout.Children.Add(sectionIcon);

                Label sectionLabel = new Label();
                sectionLabel.SetBinding(Label.TextProperty, "SECTION");
                sectionLabel.SetDynamicResource(Label.TextColorProperty, "GrayColor");
                // Static lookup: the style is fixed when the item is built and ignores later
                // dictionary changes.
                sectionLabel.Style = (Style)GetStaticResource("scheduleLabels");
                sectionLabel.Margin = new Thickness(5, 0, 0, 0);
                infoLayout.Children.Add(sectionLabel);

                Label courseIcon = new Label();
                courseIcon.VerticalOptions = LayoutOptions.Center;
                courseIcon.Text = "\uF02D";
                courseIcon.FontFamily = (string)GetStaticResource("SolidFont");
                courseIcon.SetDynamicResource(Label.TextColorProperty, "GrayColor");
                courseIcon.FontAttributes = FontAttributes.Bold;
                infoLayout.Children.Add(courseIcon);

                Label courseLabel = new Label();
                courseLabel.SetBinding(Label.TextProperty, "COURSE");
                courseLabel.SetDynamicResource(Label.TextColorProperty, "GrayColor");
                courseLabel.FontAttributes = FontAttributes.Bold;
                courseLabel.Style = (Style)GetStaticResource("scheduleLabels");
                courseLabel.Margin = new Thickness(5, 0, 0, 0);
                infoLayout.Children.Add(courseLabel);

                Label buildingIcon = new Label();
                buildingIcon.VerticalOptions = LayoutOptions.Center;
                buildingIcon.Text = "\uF1AD";
                buildingIcon.FontFamily = (string)GetStaticResource("SolidFont");
                buildingIcon.SetDynamicResource(Label.TextColorProperty, "GrayColor");
                buildingIcon.FontAttributes = FontAttributes.Bold;
                infoLayout.Children.Add(buildingIcon);

                Label buildingLabel = new Label();
                buildingLabel.SetBinding(Label.TextProperty, "BUILDINGCODE");
                buildingLabel.SetDynamicResource(Label.TextColorProperty, "GrayColor");
                buildingLabel.FontAttributes = FontAttributes.Bold;
                buildingLabel.Style = (Style)GetStaticResource("scheduleLabels");
                buildingLabel.Margin = new Thickness(5, 0, 0, 0);
                infoLayout.Children.Add(buildingLabel);

                Label roomIcon = new Label();
                roomIcon.VerticalOptions = LayoutOptions.Center;
                roomIcon.Text = "\uF52B";
                roomIcon.FontFamily = (string)GetStaticResource("SolidFont");
                roomIcon.SetDynamicResource(Label.TextColorProperty, "GrayColor");
                roomIcon.FontSize = 20;
                infoLayout.Children.Add(roomIcon);

                Label roomLabel = new Label();
                roomLabel.SetBinding(Label.TextProperty, "ROOMCODE");
                roomLabel.SetDynamicResource(Label.TextColorProperty, "GrayColor");
                roomLabel.FontAttributes = FontAttributes.Bold;
                roomLabel.Style = (Style)GetStaticResource("scheduleLabels");
                roomLabel.Margin = new Thickness(5, 0, 0, 0);
                infoLayout.Children.Add(roomLabel);
                contentLayout.Children.Add(infoLayout);

                StackLayout timeLayout = new StackLayout();
                timeLayout.Orientation = StackOrientation.Horizontal;
                timeLayout.HorizontalOptions = LayoutOptions.CenterAndExpand;
                // Padding of 2 applies to all four sides of the time row.
                timeLayout.Padding = new Thickness(2);

                Label clockIcon = new Label();
                clockIcon.Text = "\uF017";
                clockIcon.FontFamily = (string)GetStaticResource("SolidFont");
                clockIcon.SetDynamicResource(Label.TextColorProperty, "GrayColor");
                clockIcon.FontSize = 20;
                clockIcon.Margin = new Thickness(3);
                timeLayout.Children.Add(clockIcon);

                Label startTimeLabel = new Label();
                startTimeLabel.SetBinding(Label.TextProperty, "STARTTIME");
                startTimeLabel.HorizontalTextAlignment = TextAlignment.Center;
                startTimeLabel.Style = (Style)GetStaticResource("scheduleLabels");
                timeLayout.Children.Add(startTimeLabel);

                Label separatorLabel = new Label();
                // Fixed separator between the bound start and end values, e.g. STARTTIME "08:00"
                // and ENDTIME "09:30" show as 08:00 - 09:30.
                separatorLabel.Text = "-";
                separatorLabel.HorizontalTextAlignment = TextAlignment.Center;
                separatorLabel.Style = (Style)GetStaticResource("scheduleLabels");
                timeLayout.Children.Add(separatorLabel);

                Label endTimeLabel = new Label();
                endTimeLabel.SetBinding(Label.TextProperty, "ENDTIME");
                endTimeLabel.Style = (Style)GetStaticResource("scheduleLabels");
                timeLayout.Children.Add(endTimeLabel);
                contentLayout.Children.Add(timeLayout);

                StackLayout buttonLayout = new StackLayout();
                buttonLayout.Orientation = StackOrientation.Vertical;

                Button button = new Button();
                // Fixed width of 130 device-independent units keeps the button the same size on
                // every item.
                button.WidthRequest = 130D;
                button.FontSize = 25;
                button.FontFamily = (string)GetStaticResource("RegularFont");
                button.Text = "\uF075";
                button.Style = (Style)GetStaticResource("GreenButton");
                button.VerticalOptions = LayoutOptions.CenterAndExpand;
                button.HorizontalOptions = LayoutOptions.CenterAndExpand;
                // Every built item subscribes the same page method, so the handler must find out
                // which entry was tapped from the sender, for example through its inherited
                // BindingContext.
                button.Clicked += root.Button_Clicked;
                buttonLayout.Children.Add(button);
                contentLayout.Children.Add(buttonLayout);

                // The whole stack becomes the frame's single child; the frame is the template's
                // root element.
                frame.Content = contentLayout;
                return frame;
            }

            /// <summary>
            /// Looks a key up in the page's dictionary, then falls back to the application
            /// dictionary. A key found nowhere yields null.
            /// </summary>
            private object GetStaticResource(string key) {
                // Page dictionary first, so a page-level key shadows an application-level key of
                // the same name.
                if (root.Resources.TryGetValue(key, out object value))
                    return value;
                // Application.Current is checked because it can be null, which would otherwise
                // raise NullReferenceException on the second lookup.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out object applicationValue))
                    return applicationValue;
                // Callers cast this null directly, so a missing Style key leaves the control's
                // Style unset instead of raising an error.
                return null;
            }
        }
    }
}
#pragma warning restore
