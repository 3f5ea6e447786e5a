/*
 * Shows a weekly class timetable loaded through a ScheduleViewModel and lets the user expand day
 * sections, open a room's location link and start messages about a class. Both constructors create
 * the view model, make it the binding context and call commonInit, which subscribes to the view
 * model's alert and student-list events and then starts the async load in configureSchedule.
 * Message taps branch on the user type: doctors choose all students or one student from an action
 * sheet, while other users go straight to a message page. Choosing one student stores
 * selectedSchedule before asking the view model for students, so StudentItem_OnTapped can pair the
 * tapped student with that class. A reminder switch and minutes picker keep their state in
 * IDefaultsInterface under "ScheduleSwitch" and "PSelectedValue" and ask the view model to
 * schedule local notifications on Android or iOS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELDADOR.Enums;
using PELDADOR.Models;
using CytaRex.Localization;
using CytaRex.Localization.Academic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using CytaRex;
using Microsoft.AppCenter.Analytics;
using CytaRex.Interfaces;
using Microsoft.AppCenter.Crashes;
using Console = System.Console;
using CytaRex.PluginsHelp.LocalNotifications.Abstractions;

namespace PELDADOR.Forms
{
    public partial class ScheduleView : ContentPage
    {
        /// <summary>
        /// Created in each constructor and also used as the binding context; it raises the alert
        /// and student-list events and loads the schedule.
        /// </summary>
        ScheduleViewModel scheduleViewModel;
        /// <summary>
        /// Day-name keyed lists of entries, filled by configureSchedule; the keys it reads are
        /// Friday through Thursday.
        /// </summary>
        Dictionary<string, List<Schedule>> schedule;
        /// <summary>
        /// Assigned only by the constructor that takes it; the reminder switch and picker handlers
        /// read and write their saved state through it.
        /// </summary>
        IDefaultsInterface defaultsInterface { get; set; }
        public Command<object> TapCommand { get; protected set; }
        /// <summary>
        /// Set just before students are requested for one class, read by StudentItem_OnTapped to
        /// build the message, and cleared by CancelBtn_OnTapped.
        /// </summary>
        Schedule selectedSchedule { get; set; }
        /// <summary>
        /// Passed to LoadSchedule when the schedule is fetched and to the Android notification
        /// call.
        /// </summary>
        int type;
        /// <summary>
        /// When set, new pages are pushed with PushForm; when null, they go onto
        /// XamarinApplication.MDPage.Detail.Navigation.
        /// </summary>
        public IFormNavigation iNavigation;

        /// <summary>
        /// Must run after scheduleViewModel is assigned, because it subscribes to that instance's
        /// events before starting the load.
        /// </summary>
        public void commonInit()
        {
            // Alerts raised by the view model are shown with the localized accept text;
            // DisplayAlert is not awaited, so the handler returns at once.
            scheduleViewModel.fireAlert += (string title, string text) =>
            {
                DisplayAlert(title, text, CytaRex.Localization.Messages1.Accept);
            };
            // isMsg false opens the student list popup; isEmpty then picks between the search
            // result popup and the empty popup, so two popups can be shown together.
            scheduleViewModel.studentsDataChangedEvent += delegate (bool isEmpty, bool isMsg)
            {
                if (isMsg == false)
                    StudentListPopup.IsVisible = true;
                if (isEmpty == false)
                    SearchResultPopup.IsVisible = true;
                else
                {
                    var students = scheduleViewModel.students;
                    EmptyPopUp.IsVisible = true;
                }
            };
            // configureSchedule is async void, so commonInit and the constructor continue before
            // the schedule arrives and before any list is filled.
            configureSchedule();
        }

        /// <summary>
        /// Awaits LoadSchedule(type); a null result leaves the lists empty and the reminder
        /// controls as the markup set them.
        /// </summary>
        async void configureSchedule()
        {
            schedule = await scheduleViewModel.LoadSchedule(type);
            if (schedule != null)
            {
                ScheduleSwitch.IsEnabled = true;
                ScheduleMinutesPicker.IsEnabled = true;
                // The loop index maps to days in the fixed order Friday, Saturday, Sunday, Monday,
                // Tuesday, Wednesday, Thursday, and it runs only Count times; a dictionary of 3
                // entries fills Friday, Saturday and Sunday only, and each case needs its named
                // key to exist.
                for (int i = 0; i < schedule.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            var Friday = schedule["Friday"];
                            // OrderBy with ToList builds a new sorted list for the view, leaving
                            // the list held in the dictionary in its original order.
                            Friday = Friday.OrderBy(subject => subject.STARTTIME).ToList();
                            friList.ItemsSource = Friday;
                            if (Friday.Count != 0)
                            {
                                // Each entry gets 70 units of height, so 3 classes give 210; an
                                // empty day gets 40 and shows its empty label instead.
                                friGrid.HeightRequest = Friday.Count * (70);
                            }
                            else
                            {
                                friGrid.HeightRequest = 40;
                                friEmptyLbl.IsVisible = true;
                            }
                            break;
                        case 1:
                            var Saturday = schedule["Saturday"];
                            Saturday = Saturday.OrderBy(subject => subject.STARTTIME).ToList();
                            satList.ItemsSource = Saturday;
                            if (Saturday.Count != 0)
                            {
                                satGrid.HeightRequest = Saturday.Count * (70);
                            }
                            else
                            {
                                satGrid.HeightRequest = 40;
                                satEmptyLbl.IsVisible = true;
                            }
                            break;
                        case 2:
                            var Sunday = schedule["Sunday"];
                            Sunday = Sunday.OrderBy(subject => subject.STARTTIME).ToList();
                            sunList.ItemsSource = Sunday;
                            if (Sunday.Count != 0)
                            {
                                sunGrid.HeightRequest = Sunday.Count * (70);
                            }
                            else
                            {
                                sunGrid.HeightRequest = 40;
                                sunEmptyLbl.IsVisible = true;
                            }
                            break;
                        case 3:
                            var Monday = schedule["Monday"];
                            Monday = Monday.OrderBy(subject => subject.STARTTIME).ToList();
                            monList.ItemsSource = Monday;
                            if (Monday.Count != 0)
                            {
                                monGrid.HeightRequest = Monday.Count * (70);
                            }
                            else
                            {
                                monGrid.HeightRequest = 40;
                                monEmptyLbl.IsVisible = true;
                            }
                            break;
                        case 4:
                            var Tuesday = schedule["Tuesday"];
                            Tuesday = Tuesday.OrderBy(subject => subject.STARTTIME).ToList();
                            tuesList.ItemsSource = Tuesday;
                            if (Tuesday.Count != 0)
                            {
                                tuesList.HeightRequest = Tuesday.Count * (70);
                            }
                            else
                            {
                                tuesList.HeightRequest = 40;
                                tueEmptyLbl.IsVisible = true;
                            }
                            break;
                        case 5:
                            var Wednesday = schedule["Wednesday"];
                            Wednesday = Wednesday.OrderBy(subject => subject.STARTTIME).ToList();
                            wedList.ItemsSource = Wednesday;
                            if (Wednesday.Count != 0)
                            {
                                wedGrid.HeightRequest = Wednesday.Count * (70);
                            }
                            else
                            {
                                wedGrid.HeightRequest = 40;
                                wedEmptyLbl.IsVisible = true;
                            }
                            break;
                        case 6:
                            var Thursday = schedule["Thursday"];
                            Thursday = Thursday.OrderBy(subject => subject.STARTTIME).ToList();
                            thurList.ItemsSource = Thursday;
                            if (Thursday.Count != 0)
                            {
                                thurGrid.HeightRequest = Thursday.Count * (70);
                            }
                            else
                            {
                                thurGrid.HeightRequest = 40;
                                thurEmptyLbl.IsVisible = true;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Closes every popup and drops the chosen class, so a later student tap starts with no
        /// selection.
        /// </summary>
        private void CancelBtn_OnTapped(object sender, EventArgs e)
        {
            SearchResultPopup.IsVisible = false;
            StudentListPopup.IsVisible = false;
            selectedSchedule = null;
            EmptyPopUp.IsVisible = false;
        }

        /// <summary>
        /// Sets up the page with saved reminder settings; commonInit runs before defaultsInterface
        /// is assigned, and the restore steps run after it.
        /// </summary>
        public ScheduleView(int type, IDefaultsInterface _defaultsInterface)
        {
            InitializeComponent();
            scheduleViewModel = new ScheduleViewModel();
            BindingContext = scheduleViewModel;
            Analytics.TrackEvent("Schedule-View");
            this.type = type;

            commonInit();
            defaultsInterface = _defaultsInterface;

            try
            {
                // Only when a switch value has been saved are the switch and picker restored;
                // setting them may raise their change handlers, which already find
                // defaultsInterface assigned.
                if (defaultsInterface.GetValueForKey("ScheduleSwitch") != null)
                {
                    // Only the exact strings "True" or "1" turn the switch on; any other saved
                    // value leaves it off.
                    ScheduleSwitch.IsToggled = defaultsInterface.GetValueForKey("ScheduleSwitch").Equals("True") || defaultsInterface.GetValueForKey("ScheduleSwitch").Equals("1");

                    // A value that cannot be converted throws, and the catch reports it to Crashes
                    // with the picker left unchanged.
                    ScheduleMinutesPicker.SelectedIndex = Convert.ToInt32(defaultsInterface.GetValueForKey("PSelectedValue"));

                }
            }
            catch (Exception err)
            {
                Crashes.TrackError(err);
            }
        }

        /// <summary>
        /// Sets up the page for a caller that supplies its own navigation; it records no analytics
        /// event and restores no reminder settings.
        /// </summary>
        public ScheduleView(IFormNavigation navigationInterface, int type)
        {
            InitializeComponent();
            this.type = type;
            scheduleViewModel = new ScheduleViewModel();
            BindingContext = scheduleViewModel;
            iNavigation = navigationInterface;
            commonInit();
        }

        /// <summary>
        /// Fills the given grid with one row per entry and returns that same grid: column 5 time, 4
        /// title, 3 course, 2 section, 1 location, 0 message icon.
        /// </summary>
        private Grid CreateGrid(Grid grid, List<Schedule> list)
        {
            // One Auto-height row is added per entry so each row sizes to its tallest cell.
            var rows = new RowDefinitionCollection();
            if (list.Count != 0)
            {
                // A non-empty list enables the reminder switch and minutes picker.
                ScheduleSwitch.IsEnabled = true;
                ScheduleMinutesPicker.IsEnabled = true;
                for (int i = 0; i < list.Count; i++)
                {
                    rows.Add(new RowDefinition { Height = GridLength.Auto });
                }
                grid.RowDefinitions = rows;
                for (int i = 0; i < list.Count; i++)
                {
                    // The time cell shows STARTTIME and ENDTIME joined by " - ".
                    string lecHour = list[i].STARTTIME + " - " + list[i].ENDTIME;

                    grid.Children.Add(new Label
                    {
                        TextColor = Color.FromHex("#B5CA02"),
                        FontSize = 11,
                        FontAttributes = FontAttributes.Bold,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.Fill,
                        XAlign = TextAlignment.Center,
                        YAlign = TextAlignment.Center,
                        BackgroundColor = Color.FromHex("#13FFFFFF"),
                        Text = lecHour
                    }, 5, i);

                    Label lectName = new Label
                    {
                        TextColor = Color.FromHex("#B5CA02"),
                        FontSize = 11,
                        FontAttributes = FontAttributes.Bold,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.Fill,
                        XAlign = TextAlignment.Center,
                        YAlign = TextAlignment.Center,
                        BackgroundColor = Color.FromHex("#13FFFFFF"),
                        Text = list[i].TITLE
                    };
                    grid.Children.Add(lectName, 4, i);
                    grid.Children.Add(CreateLabel(list[i].COURSE), 3, i);
                    grid.Children.Add(CreateLabel(list[i].SECTION), 2, i);

                    Grid locationGrid = new Grid
                    {

                        RowDefinitions =
                        {
                            new RowDefinition {Height = GridLength.Star},
                            new RowDefinition {Height = GridLength.Star},
                        },
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Color.FromHex("#13FFFFFF")
                    };

                    // The row index is kept in the image's StyleId, and the tap handlers parse it
                    // back to find the entry in list.
                    var LocImage = CreateImage("location.png", i);
                    LocImage.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNlocation);
                    // The location icon goes in the top cell only when BUILDING_LOCATION is not
                    // null, empty or a single space; the building and room label always goes in
                    // the bottom cell.
                    if (list[i].BUILDING_LOCATION != "" && list[i].BUILDING_LOCATION != null && list[i].BUILDING_LOCATION != " ")
                    {
                        locationGrid.Children.Add(LocImage, 0, 0);
                    }

                    locationGrid.Children.Add(
                        new Label
                        {
                            TextColor = Color.White,
                            FontSize = 11,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            XAlign = TextAlignment.Center,
                            YAlign = TextAlignment.Center,
                            Text = list[i].BUILDINGCODE + " - " + list[i].ROOMCODE
                        },
                       0, 1
                   );

                    grid.Children.Add(locationGrid, 1, i);

                    // The tap is attached to the whole location cell even without an icon, so the
                    // handler checks the link again before opening it; new Uri throws if the text
                    // is not a valid absolute URI.
                    var LocTap = new TapGestureRecognizer();
                    LocTap.Tapped += (s, e) =>
                    {
                        int id = Convert.ToInt32(LocImage.StyleId);
                        var BUILDING_LOCATION = list[id].BUILDING_LOCATION;
                        if (BUILDING_LOCATION != "" && BUILDING_LOCATION != null && BUILDING_LOCATION != " ")
                        {
                            Device.OpenUri(new Uri(BUILDING_LOCATION));
                        }
                    };
                    locationGrid.GestureRecognizers.Add(LocTap);

                    var image = CreateImage("chat_icn", i);
                    image.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNchat);
                    // Tapping the title does something only for doctors: it stores the row's entry
                    // as the selection and asks the view model for that class's students.
                    var cellTap = new TapGestureRecognizer();
                    cellTap.Tapped += (s, e) =>
                    {
                        if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
                        {
                            int id = Convert.ToInt32(image.StyleId);
                            selectedSchedule = list[id];
                            scheduleViewModel.getStudentsForSchedule(list[id], false);
                        }
                    };
                    lectName.GestureRecognizers.Add(cellTap);


                    // Students see the message icon only when the entry has a DOCTOR_ID other than
                    // null or "0"; for other user types its visibility is left as created.
                    if (UserHelper.sharedHelper().userType == (int)UserType.Student)
                    {
                        if (list[i].DOCTOR_ID == null || list[i].DOCTOR_ID == "0")
                        {
                            image.IsVisible = false;
                        }
                        else image.IsVisible = true;
                    }

                    image.HeightRequest = 50;

                    var imageTapGesture = new TapGestureRecognizer();

                    // Doctors choose from an action sheet between messaging all students of the
                    // class and picking one student; other users open a message page for the class
                    // directly.
                    imageTapGesture.Tapped += async (s, e) =>
                    {
                        string allStudnets = LocalSchedule.LBLAllStu;
                        string specificStudnet = LocalSchedule.LBLOneStu;

                        if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
                        {
                            // Dismissing the sheet returns a value that matches neither option, so
                            // nothing further happens.
                            string action = await DisplayActionSheet(LocalSchedule.LBLSendMsg, Messages.Cancel, null, allStudnets, specificStudnet);

                            if (action == allStudnets)
                            {

                                Analytics.TrackEvent("Schedule-View-SendMessageToAllStudents-Action");
                                int id = Convert.ToInt32(image.StyleId);
                                // The message page is built from the row's entry, so its view
                                // model targets the whole class.
                                var sendDoctorMessage = new SendDoctorMessage(new SendMsgViewModel(list[id]));
                                if (iNavigation != null)
                                {
                                   iNavigation.PushForm(sendDoctorMessage);
                                }
                                else await XamarinApplication.MDPage.Detail.Navigation.PushAsync(sendDoctorMessage);
                            }else if(action == specificStudnet)
                            {                
                                // Picking one student stores the entry first so
                                // StudentItem_OnTapped can use it once the student list arrives.
                                int id = Convert.ToInt32(image.StyleId);
                                selectedSchedule = list[id];
                                scheduleViewModel.getStudentsForSchedule(list[id], true);
                            }
                        }
                        else
                        {
                            Analytics.TrackEvent("Schedule-View-SendMessageToDoctor-Action");
                            int id = Convert.ToInt32(image.StyleId);
                            var sendDoctorMessage = new SendDoctorMessage(new SendMsgViewModel(list[id]));
                            if (this.iNavigation != null)
                            {
                                iNavigation.PushForm(sendDoctorMessage);
                            }
                            else await XamarinApplication.MDPage.Detail.Navigation.PushAsync(sendDoctorMessage);
                        }
                    };

                    image.GestureRecognizers.Add(imageTapGesture);

                    // The icon is wrapped in a padded grid so it gets the shared background color
                    // in column 0.
                    var layout = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.Fill,
                        Padding = 2,
                        BackgroundColor = Color.FromHex("#13FFFFFF"),
                        Children = {
                        image
                    }
                    };

                    grid.Children.Add(layout, 0, i);

                    var tap = new TapGestureRecognizer();

                    // Each entry adds its own tap recognizer to the outer grid; each closure reads
                    // the StyleId of that iteration's icon.
                    tap.Tapped += (s, e) =>
                    {
                        if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
                        {
                            int id = Convert.ToInt32(image.StyleId);
                            selectedSchedule = list[id];
                            scheduleViewModel.getStudentsForSchedule(list[id], false);
                        }
                    };

                    grid.GestureRecognizers.Add(tap);
                }

            }
            else
            {
                // With no entries, a single label spanning all six columns says there are no
                // lectures.
                Label noLecture = new Label
                {
                    TextColor = Color.FromHex("#B5CA02"),
                    FontSize = 11,
                    FontAttributes = FontAttributes.Bold,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    XAlign = TextAlignment.Center,
                    YAlign = TextAlignment.Center,
                    BackgroundColor = Color.FromHex("#13FFFFFF"),
                    HeightRequest = 40,
                    Text = LocalSchedule.LBLNoLectures
                };

                Grid.SetColumnSpan(noLecture, 6);
                grid.Children.Add(noLecture);
            }
            return grid;
        }

        /// <summary>
        /// Shared white, centered style for the course and section cells.
        /// </summary>
        private Label CreateLabel(string text)
        {
            return new Label
            {
                TextColor = Color.White,
                FontSize = 11,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill,
                XAlign = TextAlignment.Center,
                YAlign = TextAlignment.Center,
                BackgroundColor = Color.FromHex("#13FFFFFF"),
                Text = text
            };
        }

        /// <summary>
        /// Loads the image from a file and stores the row index as text in StyleId, e.g. 2 becomes
        /// "2".
        /// </summary>
        private Image CreateImage(string imageName, int i)
        {
            return new Image
            {
                Source = ImageSource.FromFile(imageName),
                StyleId = i + ""
            };
        }
        /// <summary>
        /// Each day handler flips its section's visibility, switches the arrow image, swaps the day
        /// label for its selected version and updates the arrow's accessible name; the two labels
        /// stay opposite only if they start that way.
        /// </summary>
        void SatLayout_OnTapped(object sender, EventArgs e)
        {
            satGrid.IsVisible = !(satGrid.IsVisible);
            satArrow.Source = satGrid.IsVisible ? "arrow_dwn.png" : "arrow_up.png";
            dayLabel0.IsVisible = !(dayLabel0.IsVisible);
            dayLabel0Selected.IsVisible = !(dayLabel0Selected.IsVisible);
           if (satGrid.IsVisible) { satArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNsatopen); } else { satArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNsatclose); }
        }

        /// <summary>
        /// Sunday's section pairs with dayLabel1 and its selected version.
        /// </summary>
        void SunLayout_OnTapped(object sender, EventArgs e)
        {
            sunGrid.IsVisible = !(sunGrid.IsVisible);
            sunArrow.Source = sunGrid.IsVisible ? "arrow_dwn.png" : "arrow_up.png";
            dayLabel1.IsVisible = !(dayLabel1.IsVisible);
            dayLabel1Selected.IsVisible = !(dayLabel1Selected.IsVisible);
            if (sunGrid.IsVisible) { sunArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNsunopen); } else { sunArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNsunclose); }
        }

        /// <summary>
        /// Monday's section pairs with dayLabel2 and its selected version.
        /// </summary>
        void MonLayout_OnTapped(object sender, EventArgs e)
        {
            monGrid.IsVisible = !(monGrid.IsVisible);
            monArrow.Source = monGrid.IsVisible ? "arrow_dwn.png" : "arrow_up.png";
            dayLabel2.IsVisible = !(dayLabel2.IsVisible);
            dayLabel2Selected.IsVisible = !(dayLabel2Selected.IsVisible);
            if (monGrid.IsVisible) { monArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNmonopen); } else { monArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNmonclose); }
        }

        /// <summary>
        /// Tuesday's section pairs with dayLabel3 and its selected version.
        /// </summary>
        void TuesLayout_OnTapped(object sender, EventArgs e)
        {
            tuesGrid.IsVisible = !(tuesGrid.IsVisible);
            tuesArrow.Source = tuesGrid.IsVisible ? "arrow_dwn.png" : "arrow_up.png";
            dayLabel3.IsVisible = !(dayLabel3.IsVisible);
            dayLabel3Selected.IsVisible = !(dayLabel3Selected.IsVisible);
            if (tuesGrid.IsVisible) { tuesArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNTuesopen); } else { tuesArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNTuesclose); }
        }

        /// <summary>
        /// Wednesday's section pairs with dayLabel4 and its selected version.
        /// </summary>
        void WedLayout_OnTapped(object sender, EventArgs e)
        {
            wedGrid.IsVisible = !(wedGrid.IsVisible);
            wedArrow.Source = wedGrid.IsVisible ? "arrow_dwn.png" : "arrow_up.png";
            dayLabel4.IsVisible = !(dayLabel4.IsVisible);
            dayLabel4Selected.IsVisible = !(dayLabel4Selected.IsVisible);
            if (wedGrid.IsVisible) { wedArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNwedopen); } else { wedArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNwedclose); }
        }

        /// <summary>
        /// Thursday's section pairs with dayLabel5 and its selected version.
        /// </summary>
        void ThursLayout_OnTapped(object sender, EventArgs e)
        {
            thurGrid.IsVisible = !(thurGrid.IsVisible);
            thursArrow.Source = thurGrid.IsVisible ? "arrow_dwn.png" : "arrow_up.png";
            dayLabel5.IsVisible = !(dayLabel5.IsVisible);
            dayLabel5Selected.IsVisible = !(dayLabel5Selected.IsVisible);
            if (thurGrid.IsVisible) { thursArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNThursopen); } else { thursArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNThursclose); }
        }

        /// <summary>
        /// Friday's section pairs with dayLabel7 and its selected version.
        /// </summary>
        void FridayLayout_OnTapped(object sender, EventArgs e)
        {
            friGrid.IsVisible = !(friGrid.IsVisible);
            fridayArrow.Source = friGrid.IsVisible ? "arrow_dwn.png" : "arrow_up.png";
            dayLabel7.IsVisible = !(dayLabel7.IsVisible);
            dayLabel7Selected.IsVisible = !(dayLabel7Selected.IsVisible);
            if (friGrid.IsVisible) { fridayArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNFriopen); } else { fridayArrow.SetValue(AutomationProperties.NameProperty, LocalSchedule.BTNFirclose); }
        }

        /// <summary>
        /// Opens a message page for the tapped SectionStudent within selectedSchedule; the
        /// PushAsync fallback is not awaited.
        /// </summary>
        void StudentItem_OnTapped(object sender, ItemTappedEventArgs e)
        {
            Analytics.TrackEvent("Schedule-View-SendMessageToStudent-Action");
            var sendDoctorMessage = new SendDoctorMessage(new SendMsgViewModel((SectionStudent)e.Item, selectedSchedule));
            if (this.iNavigation != null) {
                iNavigation.PushForm(sendDoctorMessage); }  
            else XamarinApplication.MDPage.Detail.Navigation.PushAsync(sendDoctorMessage);
        }

        /// <summary>
        /// Turning the switch on shows and focuses the minutes picker so a reminder time can be
        /// chosen; turning it off clears the saved reminder keys and cancels all local
        /// notifications for the platform.
        /// </summary>
        private async void ScheduleSwitch_Toggled(object sender, ToggledEventArgs e)
        {
           
            try
            {
                if (!Equals(defaultsInterface.GetValueForKey("ScheduleSwitch"), "true") || !Equals(defaultsInterface.GetValueForKey("ScheduleSwitch"), "1"))
                {
                    if (ScheduleSwitch.IsToggled)
                    {
                        PickerGrid.IsVisible = true;
                        ScheduleMinutesPicker.Focus();
                    }else
                    {
                        // The picker value, switch value and "SavedTermValue" are all removed when
                        // either of the first two is present.
                        if (defaultsInterface.GetValueForKey("PSelectedValue") != null || defaultsInterface.GetValueForKey("ScheduleSwitch") != null)
                        {
                            defaultsInterface.removeValueForKey("PSelectedValue");
                            defaultsInterface.removeValueForKey("ScheduleSwitch");
                            defaultsInterface.removeValueForKey("SavedTermValue");
                        }
                        // Android and iOS cancel through different dependency services; other
                        // platforms keep the picker visible and cancel nothing.
                        if (Device.RuntimePlatform == Device.Android)
                        {
                            PickerGrid.IsVisible = false;
                            DependencyService.Get<ILocalNotifications>().CancelAll();
                        }
                        else if (Device.RuntimePlatform == Device.iOS)
                        {   
                            PickerGrid.IsVisible = false;
                            DependencyService.Get<ISchedLocalNotification>().CancelAlliOsLocalNotifications_iOS();
                        }
                    }
                }
                // The new switch state is saved after either branch, so a switched-off page still
                // stores a value.
                defaultsInterface.SetValueForKey(ScheduleSwitch.IsToggled, "ScheduleSwitch");
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception exc)
            {
                Crashes.TrackError(exc);
            }
            
        }

        /// <summary>
        /// Saves the chosen minutes index and reschedules notifications only when it differs from
        /// the saved index; for example, saved 2 and chosen 2 does nothing, while chosen 3 saves 3
        /// and reschedules.
        /// </summary>
        private void ScheduleMinutesPicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            var SelectedValue = ScheduleMinutesPicker.SelectedIndex;
            // -1 remains when the saved value cannot be read, so any selection then counts as a
            // change.
            var savedSelectValue = -1;
            try
            {
                savedSelectValue = Convert.ToInt32(defaultsInterface.GetValueForKey("PSelectedValue").ToString());
            }
            catch (Exception err)
            {
                Crashes.TrackError(err);
            }
            try
            {
                switch (Device.RuntimePlatform)
                {
                    // Android scheduling gets the page type and the defaults; iOS scheduling gets
                    // only the defaults; other platforms schedule nothing.
                    case Device.Android:
                        if (SelectedValue != savedSelectValue)
                        {
                            if (!ScheduleMinutesPicker.SelectedIndex.Equals(null))
                            {
                                defaultsInterface.SetValueForKey(SelectedValue, "PSelectedValue");
                                scheduleViewModel.Localnotification(type, defaultsInterface);
                            }
                        }
                        break;
                    case Device.iOS:
                        if (SelectedValue != savedSelectValue)
                        {
                            if (!ScheduleMinutesPicker.SelectedIndex.Equals(null))
                            {
                                defaultsInterface.SetValueForKey(SelectedValue, "PSelectedValue");
                                scheduleViewModel.iOSLocalNotification(defaultsInterface);
                            }
                        }
                        break;

                }
            }
            catch (Exception err)
            {
                Crashes.TrackError(err);
            }
        }

        /// <summary>
        /// Same message flow as the grid icon, but takes the entry as an argument; an argument that
        /// is not a Schedule gives a null item.
        /// </summary>
        public async void Send_OnTapped(object obj)
        {
            var item = obj as Schedule;
            string allStudnets = LocalSchedule.LBLAllStu;
            string specificStudnet = LocalSchedule.LBLOneStu;

            if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
            {
                string action = await DisplayActionSheet(LocalSchedule.LBLSendMsg, Messages.Cancel, null, allStudnets, specificStudnet);

                if (action == allStudnets)
                {
                    var sendDoctorMessage = new SendDoctorMessage(new SendMsgViewModel(item));
                    if (iNavigation != null) {
                        iNavigation.PushForm(sendDoctorMessage); }
                    else await XamarinApplication.MDPage.Detail.Navigation.PushAsync(sendDoctorMessage);
                }
                else if (action == specificStudnet)
                {
                    // The entry is stored before students are requested so the later student tap
                    // can use it.
                    selectedSchedule = item;
                    scheduleViewModel.getStudentsForSchedule(item, true);
                }
            }
            else
            {
                Analytics.TrackEvent("Schedule-View-SendMessageToDoctor-Action");
                var sendDoctorMessage = new SendDoctorMessage(new SendMsgViewModel(item));
                if (iNavigation != null) {
                    iNavigation.PushForm(sendDoctorMessage);
                }
                else await XamarinApplication.MDPage.Detail.Navigation.PushAsync(sendDoctorMessage);
            }
        }

        /// <summary>
        /// Reads the entry from the button's BindingContext and opens its location link when it is
        /// not null, empty or a single space; otherwise it shows an alert.
        /// </summary>
        private void LocationButton_Clicked(object sender, EventArgs e)
        {
            Schedule item = ((Button)sender).BindingContext as Schedule;

            var BUILDING_LOCATION = item.BUILDING_LOCATION;
            if (BUILDING_LOCATION != "" && BUILDING_LOCATION != null && BUILDING_LOCATION != " ")
            {
                Device.OpenUri(new Uri(BUILDING_LOCATION));
            }
            else
                DisplayAlert("", "لايوجد رابط متاح لموقع القاعة", "إلغاء");
        }

        /// <summary>
        /// Passes the button's bound entry to Send_OnTapped, which is not awaited here.
        /// </summary>
        private void SendButton_Clicked(object sender, EventArgs e)
        {
            Schedule item = ((Button)sender).BindingContext as Schedule;
            Send_OnTapped(item);
        }
    }
}
