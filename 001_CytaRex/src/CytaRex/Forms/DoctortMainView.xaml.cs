/*
 * The doctor's home page. Its toolbar bell changes icon with the unread count reported by the view
 * model. It fills up to three news slots and today's class list from DoctorHomeViewModel, and it
 * lets the doctor message the students of a class. A class's button passes its bound Schedule to
 * Send_OnTapped, which asks for all students or one student. For one student, the chosen schedule
 * is kept in selectedSchedule, ScheduleViewModel loads the students, and its
 * studentsDataChangedEvent opens either the student list popup or the empty popup. A tapped
 * student then opens the compose page with that schedule, and Cancel hides both popups and clears
 * the schedule.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using PELDADOR.Enums;
using PELDADOR.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.Localization;
using CytaRex.Localization.Academic;
using Plugin.Media;
using Plugin.Media.Abstractions;
using PELDADOR.Forms;
using XLabs.Forms.Controls;
using HtmlAgilityPack;

namespace CytaRex.Forms
{
    public partial class DoctortMainView : ContentPage
    {
        /// <summary>
        /// Binding context of the page; it supplies news, today's schedule and the unread count,
        /// and raises showNotificationIndicator and fireAlert.
        /// </summary>
        DoctorHomeViewModel doctorHomeViewModel;
        /// <summary>
        /// Guards against pushing the news list twice from repeated taps; OnAppearing sets it back
        /// to false.
        /// </summary>
        bool newsOpened = false;
        public delegate void sendDoctorMessageDelegate(Schedule schedulee);
        public event sendDoctorMessageDelegate sendDoctorMessageEvent;
        /// <summary>
        /// When set, Send_OnTapped pushes the compose page through this navigator instead of the
        /// master-detail Detail stack.
        /// </summary>
        public IFormNavigation iNavigation;
        ScheduleViewModel scheduleViewModel;
        /// <summary>
        /// Static, so every instance shares it; configureData replaces it with a new collection on
        /// each run.
        /// </summary>
        public static ObservableCollection<Schedule> TodayClasses { get; set; }

        /// <summary>
        /// Set only when "one student" is chosen, read by StudentItem_OnTapped to pair the student
        /// with the class, and cleared by CancelBtn_OnTapped.
        /// </summary>
        Schedule selectedSchedule { get; set; }
        ActivityIndicator activityIndicator = new ActivityIndicator();

        public DoctortMainView()
        {
            InitializeComponent();

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Doctor-Home");
            doctorHomeViewModel = new DoctorHomeViewModel();
            scheduleViewModel = new ScheduleViewModel();
            BindingContext = doctorHomeViewModel;
            var notificationIndicator = new ToolbarItem
            {
                Text = "Notification",
                Icon = "notifications_button.png",
                Command = new Command(ToolbarItem_Clicked),

            };
            ToolbarItems.Add(notificationIndicator);
            AutomationProperties.SetIsInAccessibleTree(notificationIndicator, true);
            AutomationProperties.SetName(notificationIndicator,LocalStudentMain.LBLNotificationCenter);

            // Any positive count switches the bell to the alternate icon (3 gives
            // notifications_button1.png); 0 or less restores the plain one.
            doctorHomeViewModel.showNotificationIndicator += delegate (int unRedMsgs)
            {

                if (unRedMsgs > 0)
                    notificationIndicator.Icon = "notifications_button1.png";
                else
                    notificationIndicator.Icon = "notifications_button.png";
            };

            doctorHomeViewModel.fireAlert += delegate (string title, string text)
            {
                DisplayAlert(title, text, Messages1.Accept);
            };
            // Async void and not awaited, so the constructor returns before news and schedule
            // arrive, and the handler below is attached afterwards.
            configureData();

            // Traced: isMsg false with isEmpty true makes both StudentListPopup and EmptyPopUp
            // visible; isMsg true with isEmpty false binds the students and shows the list.
            scheduleViewModel.studentsDataChangedEvent += delegate (bool isEmpty, bool isMsg)
             {
                 if (!isMsg)
                 {
                     StudentListPopup.IsVisible = true;
                 }
                 if (!isEmpty)
                 {
                     StudentList.ItemsSource = scheduleViewModel.students;
                     StudentListPopup.IsVisible = true;
                 }
                 else
                 {
                     var x = scheduleViewModel.students;
                     EmptyPopUp.IsVisible = true;
                 }
             };


        }


        async void configureData()
        {
            List<News> news = await doctorHomeViewModel.GetNews();
            // Only indexes 0 to 2 map to fixed label and image slots, so items past the third are
            // ignored and slots with no news keep their XAML values.
            for (int i=0;i<news.Count;i++)
            {
                if (i == 0) {
                    lbl.Text = news[i].title;
                    // The image is loaded only when the string parses as an absolute URI;
                    // otherwise the slot's source is cleared to null.
                    newsImg.Source = (Uri.TryCreate(news[i].image, UriKind.Absolute, out var imgUri) ? ImageSource.FromUri(imgUri) : null);
                    // The same indicator's accessible name is overwritten in each branch, so it
                    // ends up holding the title of the last news item shown.
                    AutomationProperties.SetIsInAccessibleTree(activityIndicator, true);
                    AutomationProperties.SetName(activityIndicator,news[0].title);
                }
                else if (i ==1)
                {
                    lbl1.Text = news[i].title;
                    newsImg1.Source = (Uri.TryCreate(news[i].image, UriKind.Absolute, out var imgUri) ? ImageSource.FromUri(imgUri) : null);
                    AutomationProperties.SetIsInAccessibleTree(activityIndicator, true);
                    AutomationProperties.SetName(activityIndicator, news[1].title);
                }
                else if (i == 2)
                {
                    lbl2.Text = news[i].title;
                    newsImg2.Source = (Uri.TryCreate(news[i].image, UriKind.Absolute, out var imgUri) ? ImageSource.FromUri(imgUri) : null);
                    AutomationProperties.SetIsInAccessibleTree(activityIndicator, true);
                    AutomationProperties.SetName(activityIndicator, news[2].title);
                }

            }
            List<Schedule> todaySchedule = await doctorHomeViewModel.GetTodaySchedule();
            TodayClasses = new ObservableCollection<Schedule>();
            try
            {
                // Classes are shown only when the first entry has a COURSE; an empty list or a
                // null first COURSE shows the empty-schedule view instead.
                if (todaySchedule.Count > 0 && todaySchedule[0].COURSE != null)
                {
                    for (int i = 0; i < todaySchedule.Count; i++)
                    {
                        TodayClasses.Add(todaySchedule[i]);
                        // A code that is exactly one space is replaced with " - " so the cell
                        // shows a dash instead of a blank.
                        todaySchedule[i].BUILDINGCODE = todaySchedule[i].BUILDINGCODE == " " ? " - " : todaySchedule[i].BUILDINGCODE;
                        todaySchedule[i].ROOMCODE = todaySchedule[i].ROOMCODE == " " ? " - " : todaySchedule[i].ROOMCODE;
                    }
                    EmptySchedule.IsVisible = false;
                    scheduleGrid.IsVisible = true;
                }
                else
                {
                    EmptySchedule.IsVisible = true;
                    scheduleGrid.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a null todaySchedule, shows the empty view but leaves
                // scheduleGrid's visibility as it was.
                EmptySchedule.IsVisible = true;
            }
        }

        protected async override void OnAppearing()
        {
            // Lets the news list be opened again after the user comes back to this page.
            newsOpened = false;
            doctorHomeViewModel.getUnReadCount();
        }

        void NewsTapped(object sender, EventArgs e)
        {
            if (newsOpened == false)
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Doctor-Home-News-Action");
                NewsListView newPage = new NewsListView(new NewsDetailsView());
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(newPage);
                newsOpened = true;
            }
        }

        void StudentItem_OnTapped(object sender, ItemTappedEventArgs e)
        {
            SendDoctorMessage sendDoctorMessage = new SendDoctorMessage(new SendMsgViewModel((SectionStudent)e.Item, selectedSchedule));
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(sendDoctorMessage);
        }

        void ToolbarItem_Clicked(object sender, EventArgs args)
        {
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new NotificationCenterView());
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so this root page is never popped.
            return true;
        }

        /// <summary>
        /// Parameterless overload matching the toolbar item's Command action.
        /// </summary>
        void  ToolbarItem_Clicked()
        {
            XamarinApplication.MDPage.Detail.Navigation.PushAsync(new NotificationCenterView());
        }

        void FindDirection_Clicked(object sender, EventArgs e)
        {
            // The sender must be a Button whose BindingContext is a Schedule, otherwise the casts
            // throw.
            string Building_Location =  ((Schedule)((Button)sender).BindingContext).BUILDING_LOCATION;
            // Null, empty and single-space links are rejected; any other string still goes to new
            // Uri, which throws on a relative or malformed value.
            if ( Building_Location != "" && Building_Location != null && Building_Location != " ")
            {
                Device.OpenUri(new Uri(Building_Location));
            }
            else
            {
                DisplayAlert("", "لايوجد رابط متاح لموقع القاعة", "إلغاء");
                return;
            }
            
        }
        public void SendMessage_Clicked(object sender, EventArgs e)
        {
            Schedule schedule = (Schedule)((Button)sender).BindingContext;
            Send_OnTapped(schedule);

        }
       
        public async void Send_OnTapped(object obj)
        {
            // Yields null when obj is not a Schedule, and the compose pages below then receive
            // null.
            var schedule = obj as Schedule;
            string allStudnets = LocalSchedule.LBLAllStu;
            string specificStudnet = LocalSchedule.LBLOneStu;
            // Only doctor users get the all-or-one choice; every other user type goes straight to
            // composing a message to the doctor.
            if (UserHelper.sharedHelper().userType == (int)UserType.Doctor)
            {
                // The sheet returns the text of the tapped button, so matching is done by label;
                // Cancel or dismissal matches neither branch and does nothing.
                var action = await DisplayActionSheet(LocalSchedule.LBLSendMsg, Messages.Cancel, null, allStudnets, specificStudnet);
           


            if (action == allStudnets)
            {


                SendDoctorMessage sendDoctorMessage = new SendDoctorMessage(new SendMsgViewModel(schedule));
                if (iNavigation != null)
                    iNavigation.PushForm(sendDoctorMessage);
                else
                    await XamarinApplication.MDPage.Detail.Navigation.PushAsync(sendDoctorMessage);
            }
            else if (action == specificStudnet)
            {
                // Stored before the student fetch so that a later tap on a student can be paired
                // with this class.
                selectedSchedule = schedule;
                scheduleViewModel.getStudentsForSchedule(schedule,true);
            }

        }
            else
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Schedule-View-SendMessageToDoctor-Action");
                SendDoctorMessage sendDoctorMessage = new SendDoctorMessage(new SendMsgViewModel(schedule));
                if (iNavigation != null)
                    iNavigation.PushForm(sendDoctorMessage);
                else
                    await XamarinApplication.MDPage.Detail.Navigation.PushAsync(sendDoctorMessage);
            }
        }

        /// <summary>
        /// Closes both popups and forgets the class, so the next student tap needs a fresh
        /// selection.
        /// </summary>
        private void CancelBtn_OnTapped(object sender, EventArgs e)
        {
            StudentListPopup.IsVisible = false;
               selectedSchedule = null;
            EmptyPopUp.IsVisible = false;
        }

    }

}
