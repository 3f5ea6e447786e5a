/*
 * Builds in code the view for one schedule entry: a styled frame holding a centered title, a row
 * of icon and value pairs, a start–end time row, a name label and a message button. Every text
 * label binds by property path to the frame's inherited binding context, so the same tree shows
 * whichever item it receives. Styles and fonts are fetched by key through FindStaticResource,
 * while the frame style and icon colours are attached as dynamic resources. The two helper methods
 * give the icon and value labels their shared font, margin and colour settings.
 */
using Xamarin.Forms;

namespace CytaRex.Views.Academic.Student
{
    public partial class StudentMainPageView : ContentPage
    {
        /// <summary>
        /// Each call builds a new set of controls, so every returned frame is independent. Its
        /// bindings have no explicit source and resolve only once a binding context reaches the
        /// frame.
        /// </summary>
        private object LoadScheduleTemplate()
        {
            var titleLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontFamily = "DroidKufi-Bold",
                Style = (Style)FindStaticResource("scheduleLabels"),
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalTextAlignment = TextAlignment.Center,
            };
            // Word wrap plus centred alignment lets a long title wrap over several lines instead
            // of widening the frame.
            titleLabel.SetBinding(Label.TextProperty, "TITLE");

            // The icon labels come from the same helper and differ only in the settings made after
            // it. For example, the course and building icons are bold, and the room and time icons
            // use font size 20.
            var sectionIcon = CreateIconLabel("\uf63d");
            sectionIcon.VerticalOptions = LayoutOptions.Center;

            var courseIcon = CreateIconLabel("\uf02d");
            courseIcon.VerticalOptions = LayoutOptions.Center;
            courseIcon.FontAttributes = FontAttributes.Bold;

            var buildingIcon = CreateIconLabel("\uf1ad");
            buildingIcon.VerticalOptions = LayoutOptions.Center;
            buildingIcon.FontAttributes = FontAttributes.Bold;

            var roomIcon = CreateIconLabel("\uf52b");
            roomIcon.VerticalOptions = LayoutOptions.Center;
            roomIcon.FontSize = 20;

            // Unlike the other icons, the time icon keeps the default vertical options.
            var timeIcon = CreateIconLabel("\uf017");
            timeIcon.FontSize = 20;

            var startTimeLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)FindStaticResource("scheduleLabels"),
            };
            startTimeLabel.SetBinding(Label.TextProperty, "STARTTIME");

            var endTimeLabel = new Label
            {
                Style = (Style)FindStaticResource("scheduleLabels"),
            };
            endTimeLabel.SetBinding(Label.TextProperty, "ENDTIME");

            var doctorLabel = new Label
            {
                Style = (Style)FindStaticResource("scheduleLabels"),
                Margin = 3,
            };
            doctorLabel.SetBinding(Label.TextProperty, "DOCTOR_NAME");

            // The button shows a single glyph in the SolidFont family, sized 25 inside a requested
            // width of 130.
            var messageButton = new Button
            {
                WidthRequest = 130,
                FontFamily = (OnPlatform<string>)FindStaticResource("SolidFont"),
                FontSize = 25,
                Text = "\uf075",
                Style = (Style)FindStaticResource("GreenButton"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // Each built frame subscribes its own button, so the handler's sender is the button
            // that was clicked. That button inherits the item's binding context from the frame.
            messageButton.Clicked += SendMessage;

            // The layout is a vertical stack: title, info row, time row, name label, then button.
            // Both horizontal rows are centred within the stack.
            var Content = new Frame
            {
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        titleLabel,
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            Children =
                            {
                                sectionIcon,
                                CreateInfoLabel("SECTION"),
                                courseIcon,
                                CreateInfoLabel("COURSE"),
                                buildingIcon,
                                CreateInfoLabel("BUILDINGCODE"),
                                roomIcon,
                                CreateInfoLabel("ROOMCODE"),
                            }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            Padding = 2,
                            Children =
                            {
                                timeIcon,
                                startTimeLabel,
                                new Label
                                {
                                    Text = "-",
                                    HorizontalTextAlignment = TextAlignment.Center,
                                    Style = (Style)FindStaticResource("scheduleLabels"),
                                },
                                endTimeLabel
                            }
                        },
                        doctorLabel,
                        messageButton
                    }
                }
            };
            // The dynamic resource keeps the frame linked to the "ContentFrame" key, so replacing
            // that resource later restyles existing frames. The static lookups, by contrast, are
            // read only once at build time.
            Content.SetDynamicResource(VisualElement.StyleProperty, "ContentFrame");

            return Content;
        }

        private Label CreateIconLabel(string glyph)
        {
            var label = new Label
            {
                Text = glyph,
                FontFamily = (OnPlatform<string>)FindStaticResource("SolidFont"),
                Margin = 3,
            };
            // The colour is tied to the "GrayColor" key, so it follows later changes to that
            // resource.
            label.SetDynamicResource(Label.TextColorProperty, "GrayColor");
            return label;
        }

        /// <summary>
        /// A value label bound to the given property path. Its 5-unit left margin separates the
        /// value from the icon placed before it in the row.
        /// </summary>
        private Label CreateInfoLabel(string path)
        {
            var label = new Label
            {
                Style = (Style)FindStaticResource("scheduleLabels"),
                Margin = new Thickness(5, 0, 0, 0),
                FontAttributes = FontAttributes.Bold
            };
            label.SetBinding(Label.TextProperty, path);
            label.SetDynamicResource(Label.TextColorProperty, "GrayColor");
            return label;
        }

        /// <summary>
        /// Looks the key up in the page's own resources first, then in the application's resources.
        /// A page entry therefore overrides an application entry with the same key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // If neither dictionary holds the key, the result is null, and the callers' casts pass
            // that null on.
            return null;
        }
    }
}
