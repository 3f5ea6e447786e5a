/*
 * Builds the exam card page in code: a header, a list of cards bound to ExamCardInfoV, an empty QR
 * code slot, and a loading overlay bound to IsLoading, added last so it covers the content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Forms.Controls;

namespace CytaRex.Forms
{
    public partial class ExamCardInfoView : ContentPage
    {
        private ListView examSchedual;
        private Grid QRCodeStack;
        private Grid LoadingPopUp;

        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            resources.Add("FormLabel", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent },
                    new Setter { Property = Label.TextColorProperty, Value = Color.White },
                    new Setter { Property = Label.FontSizeProperty, Value = 14d },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End },
                    new Setter { Property = Label.FontProperty, Value = Font.SystemFontOfSize(NamedSize.Medium) }
                }
            });
            resources.Add("TabButtonStyle", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent },
                    new Setter { Property = Label.TextColorProperty, Value = Color.White },
                    new Setter { Property = Label.FontSizeProperty, Value = 16d },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 30d },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center }
                }
            });
            resources.Add("PopupFormLabel", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent },
                    new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#3D6064") },
                    new Setter { Property = Label.FontSizeProperty, Value = 14d },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 45d },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = Label.FontProperty, Value = Font.Default },
                    new Setter { Property = Label.FontFamilyProperty, Value = "Droid Arabic Kufi" }
                }
            });
            Resources = resources;

            Title = Translate("CytaRex.Localization.Messages", "LBLKAU");
            SetValue(Page.BackgroundImageProperty, "cytarex_bg_homepage.png");

            var titleLabel = new ExtendedLabel
            {
                Style = (Style)resources["TabButtonStyle"],
                Text = Translate("CytaRex.Localization.Academic.Student.LocalExamCardInfo", "LBLTitle"),
                HorizontalOptions = LayoutOptions.End,
                FontName = "DroidKufi-Bold.ttf",
                FontAttributes = FontAttributes.Bold,
                FontFamily = "Droid Arabic Kufi",
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            var titleStack = new StackLayout
            {
                Spacing = 5,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10),
                BackgroundColor = Color.Transparent,
                Children =
                {
                    titleLabel,
                    new BoxView
                    {
                        WidthRequest = 2,
                        HeightRequest = 30,
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.Center,
                        BackgroundColor = Color.FromHex("#B5CA02")
                    },
                    new Image
                    {
                        HeightRequest = 25,
                        WidthRequest = 25,
                        HorizontalOptions = LayoutOptions.End,
                        VerticalOptions = LayoutOptions.Center,
                        Source = new FileImageSource { File = "calendar.png" }
                    }
                }
            };

            var headerGrid = new Grid { BackgroundColor = Color.Transparent };
            Grid.SetRow(headerGrid, 0);
            headerGrid.Children.Add(new Image
            {
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = new FileImageSource { File = "HeaderBg.png" }
            });
            headerGrid.Children.Add(titleStack);

            examSchedual = new ListView
            {
                StyleId = "examSchedual",
                RowHeight = 380,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            examSchedual.SetBinding(ListView.ItemsSourceProperty, "ExamCardInfoV");
            examSchedual.ItemTemplate = new DataTemplate(() => new ViewCell
            {
                View = new StackLayout
                {
                    Padding = new Thickness(10),
                    Spacing = 2,
                    Children =
                    {
                        CardLine(new MultiBinding { Bindings = { new Binding("TITLE"), new Binding("COURSE") }, StringFormat = "{0} - {1}" }),
                        CardLine(new MultiBinding { Bindings = { new Binding("EXAM_DAY"), new Binding("Day"), new Binding("Month"), new Binding("Year") }, StringFormat = "{0} {1} {2} {3}" }),
                        CardLine(new MultiBinding { Bindings = { new Binding("STARTTIME"), new Binding("ENDTIME") }, StringFormat = "{0} - {1}" }),
                        CardLine(CardBinding("LBLClass", "EXAM_PLACE")),
                        CardLine(CardBinding("LBLName", "STUDENT_NAME")),
                        CardLine(CardBinding("LBLID", "STUDENT_ID")),
                        CardLine(CardBinding("LBLIDNumber", "NATIONAL_ID")),
                        CardLine(CardBinding("LBLCollege", "COLLEGE_NAME")),
                        CardLine(CardBinding("LBLDepartment", "MAJOR_NAME")),
                        CardLine(CardBinding("LBLType", "STUDY_TYPE")),
                        CardLine(new Binding("TERM_TEXT"))
                    }
                }
            });

            var listGrid = new Grid
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 380
            };
            Grid.SetRow(listGrid, 1);
            listGrid.Children.Add(examSchedual);

            QRCodeStack = new Grid
            {
                StyleId = "QRCodeStack",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 20, 0, 20)
            };
            Grid.SetRow(QRCodeStack, 2);

            var mainGrid = new Grid
            {
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(5),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            mainGrid.Children.Add(headerGrid);
            mainGrid.Children.Add(listGrid);
            mainGrid.Children.Add(QRCodeStack);

            var loadingStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 5,
                Children =
                {
                    new ActivityIndicator
                    {
                        HeightRequest = 30,
                        BackgroundColor = Color.Transparent,
                        Color = Color.Black,
                        WidthRequest = 30,
                        IsRunning = true,
                        IsVisible = true
                    },
                    new ExtendedLabel
                    {
                        HorizontalTextAlignment = TextAlignment.Center,
                        Text = Translate("CytaRex.Localization.Messages", "LoadingMessageShort"),
                        HorizontalOptions = LayoutOptions.Fill
                    }
                }
            };

            LoadingPopUp = new Grid
            {
                StyleId = "LoadingPopUp",
                BackgroundColor = Color.FromHex("#40000000"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            LoadingPopUp.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            LoadingPopUp.Children.Add(new Frame
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15),
                HasShadow = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Content = loadingStack
            });

            var rootGrid = new Grid();
            rootGrid.Children.Add(mainGrid);
            rootGrid.Children.Add(LoadingPopUp);

            Content = rootGrid;
        }

        private Label CardLine(BindingBase binding)
        {
            // Reads FormLabel from Resources, which InitializeComponent assigns before any list
            // cell is built.
            var line = new ExtendedLabel { Style = (Style)Resources["FormLabel"] };
            line.SetBinding(Label.TextProperty, binding);
            return line;
        }

        /// <summary>
        /// Prefixes the bound value with the translated label and a colon.
        /// </summary>
        private static Binding CardBinding(string labelKey, string path) =>
            new Binding(path, stringFormat: Translate("CytaRex.Localization.Academic.Student.LocalExamCardInfo", labelKey) + ": {0}");

        private static string Translate(string resourceId, string key)
        {
            var extension = new TranslateExtension { ResourceId = resourceId, Text = key };
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }
    }
}
