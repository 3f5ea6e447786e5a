/*
 * Builds the patient reservation page in code: a header, a form of pickers for clinic, doctor,
 * date, time and patient, a book button and a loading overlay, all inside one scroll view.
 * InitializeComponent fills the page resources with label styles before creating any control,
 * because the helpers read "FormLabel", "TabButtonStyle" and "PopupFormData" from that dictionary.
 * Every visible string comes from TranslateText. The loading overlay and its indicator bind to an
 * IsLoading property of the binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Forms.Controls;
using System;

namespace CytaRex
{
    public partial class PatientReservationView : ContentPage
    {
        private const string ReservationResources = "CytaRex.Localization.LocalPatientReservation";
        private const string LoadingResources = "CytaRex.Localization.LocalMarsd";

        private ScrollView scrollview;
        private StackLayout ReservationForm;
        private Picker ClinicDeptPicker;
        private Picker DoctorPicker;
        private Picker ReservationDatePicker;
        private StackLayout TimePickerLBL;
        private StackLayout WalkinTime;
        private Picker ReservationWTimePicker;
        private StackLayout slotTime;
        private Picker ReservationSlTimePicker;
        private Picker PatientPicker;
        private ExtendedLabel ReseveBtn;
        private Grid LoadingPopUp;
        private ActivityIndicator activity_indicator;

        /// <summary>
        /// Only the clinic picker starts enabled; the doctor, date, time and patient pickers start
        /// disabled, and the time label and both time containers start hidden. Both time pickers
        /// share TimePicker_DateSelected: the walk-in picker shows "FromTO" and the slot picker
        /// shows "From".
        /// </summary>
        private void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            Resources.Add("TabButtonStyle", CreateLabelStyle(Color.White, 16d, LayoutOptions.Center, "Default", 30d));
            Resources.Add("FormLabel", CreateLabelStyle(Color.FromHex("#3B5741"), 15d, LayoutOptions.End, "Medium"));
            Resources.Add("SmallFormLabel", CreateLabelStyle(Color.White, 14d, LayoutOptions.End, "Small"));
            Resources.Add("PopupFormData", CreateLabelStyle(Color.FromHex("#575757"), 14d, LayoutOptions.End, "Medium"));

            SetValue(BackgroundImageProperty, "cytarex_bg_homepage.png");
            Title = TranslateText(null, "LBLKAU");

            // Header
            var header = new Grid();
            header.Children.Add(new Image
            {
                HeightRequest = 40d,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = new FileImageSource { File = "HeaderBg.png" }
            });
            var headerTitle = new StackLayout
            {
                Spacing = 5d,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(5d)
            };
            headerTitle.Children.Add(new ExtendedLabel
            {
                Style = (Style)Resources["TabButtonStyle"],
                Text = TranslateText(ReservationResources, "LBLPatReservation"),
                HorizontalOptions = LayoutOptions.End,
                FontName = "DroidKufi-Bold.ttf",
                FontAttributes = FontAttributes.Bold,
                FontFamily = "Droid Arabic Kufi",
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            });
            headerTitle.Children.Add(new BoxView
            {
                WidthRequest = 2d,
                HeightRequest = 30d,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.FromHex("#B5CA02")
            });
            headerTitle.Children.Add(new Image
            {
                HeightRequest = 25d,
                WidthRequest = 25d,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = new FileImageSource { File = "queue.png" }
            });
            header.Children.Add(headerTitle);
            Grid.SetRow(header, 0);

            // Reservation form
            ClinicDeptPicker = CreatePicker("Value", "LBLClinicNameTitle", ClinicDeptPicker_SelectedIndexChanged);
            ClinicDeptPicker.HeightRequest = 35d;
            ClinicDeptPicker.VerticalOptions = LayoutOptions.Center;
            var clinicSection = new StackLayout { Orientation = StackOrientation.Vertical, HorizontalOptions = LayoutOptions.Fill };
            clinicSection.Children.Add(CreateFormLabelRow("LBLClinicName"));
            clinicSection.Children.Add(CreatePickerContainer(ClinicDeptPicker, LayoutOptions.Start, new Thickness(0d), LayoutOptions.Center));

            DoctorPicker = CreatePicker("ServiceProviderName", "LBLDoctorTitle", DoctorPicker_SelectedIndexChanged);
            DoctorPicker.IsEnabled = false;
            DoctorPicker.HeightRequest = 35d;
            DoctorPicker.VerticalOptions = LayoutOptions.Center;
            var doctorSection = new StackLayout { Orientation = StackOrientation.Vertical, HorizontalOptions = LayoutOptions.Fill };
            doctorSection.Children.Add(CreateFormLabelRow("LBLDoctorNames"));
            doctorSection.Children.Add(CreatePickerContainer(DoctorPicker, LayoutOptions.Start, new Thickness(5d), LayoutOptions.Center));

            ReservationDatePicker = CreatePicker("theDay", "LBLSelectDayTitle", DatePicker_DateSelectedAsync);
            ReservationDatePicker.IsEnabled = false;

            TimePickerLBL = CreateFormLabelRow("LBLSelectTime");
            TimePickerLBL.IsVisible = false;

            ReservationWTimePicker = CreatePicker("FromTO", "LBLSelectTimeTitle", TimePicker_DateSelected);
            ReservationWTimePicker.IsEnabled = false;
            WalkinTime = CreatePickerContainer(ReservationWTimePicker, LayoutOptions.Start, new Thickness(5d), LayoutOptions.Center);
            WalkinTime.IsVisible = false;

            ReservationSlTimePicker = CreatePicker("From", "LBLSelectTimeTitle", TimePicker_DateSelected);
            ReservationSlTimePicker.IsEnabled = false;
            slotTime = CreatePickerContainer(ReservationSlTimePicker, LayoutOptions.Start, new Thickness(5d), LayoutOptions.Center);
            slotTime.IsVisible = false;

            PatientPicker = CreatePicker("FullName", "LBLPatientSelTitle", PatientPicker_SelectedIndexChanged);
            PatientPicker.IsEnabled = false;
            PatientPicker.HeightRequest = 35d;
            PatientPicker.VerticalOptions = LayoutOptions.Center;

            ReservationForm = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Vertical,
                IsVisible = true
            };
            ReservationForm.Children.Add(clinicSection);
            ReservationForm.Children.Add(doctorSection);
            ReservationForm.Children.Add(CreateFormLabelRow("LBLSelectDate"));
            ReservationForm.Children.Add(CreatePickerContainer(ReservationDatePicker, LayoutOptions.Start, new Thickness(5d), LayoutOptions.FillAndExpand));
            ReservationForm.Children.Add(TimePickerLBL);
            ReservationForm.Children.Add(WalkinTime);
            ReservationForm.Children.Add(slotTime);
            ReservationForm.Children.Add(CreateFormLabelRow("LBLChoosePatient"));
            ReservationForm.Children.Add(CreatePickerContainer(PatientPicker, LayoutOptions.Center, new Thickness(5d), LayoutOptions.Center));

            var formGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(5d)
            };
            formGrid.Children.Add(new Frame
            {
                BackgroundColor = Color.FromHex("#D8D9D3"),
                Content = ReservationForm
            });
            Grid.SetRow(formGrid, 0);

            // Book button
            ReseveBtn = new ExtendedLabel
            {
                FontName = "DroidKufi-Bold.ttf",
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(0d, 5d, 0d, 0d),
                FontFamily = "Droid Arabic Kufi",
                BackgroundColor = Color.FromHex("#5A7D1F"),
                HeightRequest = 45d,
                TextColor = Color.White,
                Style = (Style)Resources["FormLabel"]
            };
            ReseveBtn.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            ReseveBtn.Text = TranslateText(ReservationResources, "BTNBook");
            ReseveBtn.HorizontalOptions = LayoutOptions.Fill;
            ReseveBtn.HorizontalTextAlignment = TextAlignment.Center;
            var bookTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            bookTap.Tapped += TapGestureRecognizerBook_Tapped;
            ReseveBtn.GestureRecognizers.Add(bookTap);

            var bookLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Vertical,
                IsClippedToBounds = true,
                Padding = new Thickness(5d)
            };
            bookLayout.Children.Add(ReseveBtn);
            var bookGrid = new Grid();
            bookGrid.Children.Add(bookLayout);
            Grid.SetRow(bookGrid, 1);

            var body = new Grid();
            body.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            body.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d, GridUnitType.Star) });
            body.Children.Add(formGrid);
            body.Children.Add(bookGrid);
            Grid.SetRow(body, 1);

            // Loading overlay
            activity_indicator = new ActivityIndicator
            {
                HeightRequest = 30d,
                BackgroundColor = Color.Transparent,
                Color = Color.Black,
                WidthRequest = 30d,
                IsVisible = IsPhonePlatform()
            };
            activity_indicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsLoading");

            var loadingText = new ExtendedLabel
            {
                Style = (Style)Resources["PopupFormData"],
                HorizontalTextAlignment = TextAlignment.Center,
                Text = TranslateText(LoadingResources, "LBLLoading"),
                HorizontalOptions = LayoutOptions.Fill
            };

            var loadingContent = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 5d
            };
            loadingContent.Children.Add(activity_indicator);
            loadingContent.Children.Add(loadingText);

            LoadingPopUp = new Grid
            {
                BackgroundColor = Color.FromHex("#40000000"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetRow(LoadingPopUp, 0);
            Grid.SetRowSpan(LoadingPopUp, 4);
            LoadingPopUp.SetBinding(VisualElement.IsVisibleProperty, "IsLoading");
            LoadingPopUp.Children.Add(new Frame
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15d),
                HasShadow = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Content = loadingContent
            });

            var pageGrid = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            pageGrid.Children.Add(header);
            pageGrid.Children.Add(body);
            pageGrid.Children.Add(LoadingPopUp);

            scrollview = new ScrollView { Content = pageGrid };
            Content = scrollview;
        }

        /// <summary>
        /// The height setter is added only when heightRequest has a value; of the four styles, only
        /// "TabButtonStyle" passes one (30).
        /// </summary>
        private static Style CreateLabelStyle(Color textColor, double fontSize, LayoutOptions horizontalOptions, string font, double? heightRequest = null)
        {
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = textColor });
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
            if (heightRequest.HasValue)
                style.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = heightRequest.Value });
            style.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = horizontalOptions });
            // The font argument is a named size such as "Medium" or "Small", which
            // FontTypeConverter turns into a Font.
            style.Setters.Add(new Setter { Property = Label.FontProperty, Value = new FontTypeConverter().ConvertFromInvariantString(font) });
            return style;
        }

        private StackLayout CreateFormLabelRow(string textKey)
        {
            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            row.Children.Add(new ExtendedLabel
            {
                FontName = "DroidKufi-Bold.ttf",
                FontFamily = "Droid Arabic Kufi",
                Text = TranslateText(ReservationResources, textKey),
                FontAttributes = FontAttributes.Bold,
                Style = (Style)Resources["FormLabel"],
                HorizontalOptions = LayoutOptions.End,
                IsDropShadow = true
            });
            return row;
        }

        /// <summary>
        /// Places a 260 by 35 picker_sq.png image and the picker in the same grid cell, so the
        /// image acts as the picker's frame.
        /// </summary>
        private static StackLayout CreatePickerContainer(Picker picker, LayoutOptions verticalOptions, Thickness padding, LayoutOptions gridHorizontalOptions)
        {
            var pickerGrid = new Grid
            {
                HorizontalOptions = gridHorizontalOptions,
                WidthRequest = 260d,
                HeightRequest = 35d
            };
            pickerGrid.Children.Add(new Image
            {
                Source = ImageSource.FromFile("picker_sq.png"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 35d
            });
            // The picker is added after the image, so it is drawn on top and receives taps.
            pickerGrid.Children.Add(picker);

            var container = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = verticalOptions,
                Orientation = StackOrientation.Vertical,
                Padding = padding,
                BackgroundColor = Color.FromHex("#00804080")
            };
            container.Children.Add(pickerGrid);
            return container;
        }

        /// <summary>
        /// displayPath names the property of each item that the picker shows; for example,
        /// "ServiceProviderName" for the doctor picker.
        /// </summary>
        private static Picker CreatePicker(string displayPath, string titleKey, EventHandler selectedIndexChanged)
        {
            var picker = new Picker
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.DarkSlateGray,
                WidthRequest = PickerWidth(),
                ItemDisplayBinding = new Binding(displayPath),
                Title = TranslateText(ReservationResources, titleKey)
            };
            picker.SelectedIndexChanged += selectedIndexChanged;
            return picker;
        }

        /// <summary>
        /// Returns 180 on iOS and 200 on Android; any other platform gets a width request of 0.
        /// </summary>
        private static double PickerWidth()
        {
            if (Device.RuntimePlatform == Device.iOS)
                return 180d;
            if (Device.RuntimePlatform == Device.Android)
                return 200d;
            return 0d;
        }

        /// <summary>
        /// Controls whether the activity indicator in the loading overlay is visible.
        /// </summary>
        private static bool IsPhonePlatform()
        {
            return Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android;
        }

        private static string TranslateText(string resourceId, string key)
        {
            var extension = new TranslateExtension { Text = key };
            // With a null resourceId, such as for the page title, the extension's default
            // ResourceId is kept.
            if (resourceId != null)
                extension.ResourceId = resourceId;
            // ProvideValue receives no service provider, so the lookup depends only on Text and
            // ResourceId.
            return (string)((IMarkupExtension)extension).ProvideValue(null);
        }
    }
}
