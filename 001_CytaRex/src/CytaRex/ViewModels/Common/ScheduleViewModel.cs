/*
 * Loads the signed-in user's weekly timetable, groups it by weekday for display, and schedules
 * local reminders before each class. LoadSchedule fetches either the doctor schedule or the
 * student schedule. It fills scheduleItems and the bound ScheduleCollection, then sets daysIndex
 * to today. Both notification methods read that state, so LoadSchedule has to finish first or they
 * schedule nothing. The reminder lead time comes from the minutes list, indexed by the value
 * stored under "PSelectedValue" in the application properties. getStudentsForSchedule separately
 * fetches the students enrolled in one class section. Every method catches its exceptions and
 * hands them to ExceptionHandler.ExcCatch instead of throwing.
 */
using CytaRex.Enums;
using CytaRex.Interfaces;
using CytaRex.PluginsHelp.LocalNotifications.Abstractions;
using CytaRex.Localization.Academic;
using CytaRex.Models.Common;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using CytaRex.Views.Academic;
using Microsoft.AppCenter.Analytics;
using PELDADOR.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using CytaRex.Models.Academic.Student;

namespace CytaRex.ViewModels.Common
{
    /// <summary>
    /// Derives from BaseViewModel, which provides the SetProperty, OnPropertyChanged and IsLoading
    /// members used throughout.
    /// </summary>
    public class ScheduleViewModel : BaseViewModel
    {         
        #region  Fields

        public  Dictionary<string, ObservableCollection<Schedule>> schNot { get; set; }
        private ObservableCollection<SectionStudent> _students;
        private ICommand _detailsButton;
        private bool _ScheduleSwitchP;
        private int _daysIndex;
        private ObservableCollection<ScheduleCollection> _ScheduleCollection;
        /// <summary>
        /// Flat list from the last successful LoadSchedule. It is reset to null at the start of
        /// every load and stays null if the response is empty-handed or a message, so the
        /// notification methods treat null as "no schedule loaded".
        /// </summary>
        private List<Schedule> scheduleItems;
        /// <summary>
        /// minutesSelectedIndex is a position in minutes, while SelectedIndex receives the minute
        /// value at that position, not an index.
        /// </summary>
        private int minutesSelectedIndex = 0, SelectedIndex;
        #endregion

        #region Properties
        public ObservableCollection<SectionStudent> students
        {
            get => _students;
            set => SetProperty(ref _students, value);
        }

        public ICommand detailsButton
        {
            get { return _detailsButton; }
            set { _detailsButton = value; }
        }
        public bool ScheduleSwitchP
        {
            get { return _ScheduleSwitchP; }
            set
            {
                _ScheduleSwitchP = value;
                OnPropertyChanged("ScheduleSwitchP");
            }
        }
        /// <summary>
        /// Today's position in ScheduleCollection, from 0 for Sunday to 6 for Saturday, matching
        /// the order in which LoadSchedule adds the days.
        /// </summary>
        public int daysIndex
        {
            get { return _daysIndex; }
            set
            {
                _daysIndex = value;
                OnPropertyChanged("daysIndex");

            }
        }

        /// <summary>
        /// The setter raises a change only when the whole collection is replaced; additions made
        /// afterwards are reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<ScheduleCollection> ScheduleCollection
        {
            get
            {
                return _ScheduleCollection;
            }
            set
            {
                _ScheduleCollection = value;
                OnPropertyChanged("ScheduleCollection");
            }
        }
        #endregion

        #region Events
        public event studentsDataChangedDelegate studentsDataChangedEvent;
        public event FireAlert fireAlert;
        public delegate void studentsDataChangedDelegate(bool isEmpty ,bool isMsg);
        public delegate void FireAlert(string title, string alert);
        #endregion

        /// <summary>
        /// Reminder lead times in minutes. Stored selections are indexes into this list, so index 3
        /// means a reminder 30 minutes before the class.
        /// </summary>
        private List<int> minutes = new List<int>() { 5, 10, 15, 30, 60, 90, 120 };
        public ScheduleViewModel()
        {
            try
            {
                // The bound command passes the tapped Schedule item straight to CourseDetail.
                this.detailsButton = new Command<Schedule>(this.CourseDetail);
              
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        #region Methods
        public async void CourseDetail(Schedule obj)
        {
            try
            {
                // Student accounts open the student course page; any other user type opens the
                // doctor page for the same schedule item.
                if (UserServices.sharedHelper().userType == (int)UserType.Student)
                    await Shell.Current.Navigation.PushAsync(new CourseDetailsView(obj));
                else
                    await Shell.Current.Navigation.PushAsync(new CourseDetailsDoctorView(obj));
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Passing type 2 loads the employee/doctor schedule, and any other value loads the student
        /// schedule. Returns null when the response is missing or is a message. Otherwise it
        /// returns the seven day groups that are also assigned to ScheduleCollection.
        /// </summary>
        public async Task<ObservableCollection<ScheduleCollection>> LoadSchedule(int type)
        {
            try
            {
                ScheduleCollection = new ObservableCollection<ScheduleCollection>();

                // Buckets keyed by English day name collect the items before they are ordered and
                // wrapped with localized day labels.
                Dictionary<string, List<Schedule>> schedule = new Dictionary<string, List<Schedule>>();

                schedule.Add("Friday", new List<Schedule>());
                schedule.Add("Saturday", new List<Schedule>());
                schedule.Add("Sunday", new List<Schedule>());
                schedule.Add("Monday", new List<Schedule>());
                schedule.Add("Tuesday", new List<Schedule>());
                schedule.Add("Wednesday", new List<Schedule>());
                schedule.Add("Thursday", new List<Schedule>());
                // Cleared before fetching so that a failed or message-only load cannot leave the
                // previous schedule in place for the notification methods.
                scheduleItems = null;


                if (type == 2)
                {
                    var result =await EmployeeServ.sharedHelper().GetDoctorSchedule();
                    // A non-null MSG on the first row marks a message response rather than
                    // schedule data. An empty list is taken as a schedule with no classes.
                    if (result != null && (!result.Any() || result[0].MSG == null))
                        scheduleItems = result.Cast<Schedule>().ToList();
                }

                else
                {
                  var rootStudentSchedule = await StudentServ.sharedHelper().GetStudentSchedule();
                        // The student path returns null here when the service gives no root.
                        // ScheduleCollection has already been replaced with an empty collection at
                        // this point.
                        if (rootStudentSchedule == null)
                            return null;
                        var result = rootStudentSchedule.StudentSchedule;


                        if (result != null && (!result.Any() || result[0].MSG == null))
                    scheduleItems = result.Cast<Schedule>().ToList();
                }
                // Reached when the doctor result was null or a message, or when the student list
                // was null or a message.
                if (scheduleItems == null)
                    return null;
                List<string> colores = new List<string>();
                colores.Add("#79BE53");
                colores.Add("#12BA7E");
                foreach (var item in scheduleItems)
                {

                    // Colours alternate by position in the flat list: items 0, 2, 4 get #79BE53
                    // and items 1, 3, 5 get #12BA7E. Within a single day the colours may therefore
                    // not alternate.
                    if (scheduleItems.IndexOf(item) % 2 == 0)
                        item.CellColor = "#79BE53";
                    else
                        item.CellColor = "#12BA7E";
                    // A day field holding a single space means no session that day. Any other
                    // value, including null, files the item under that day. One item can land in
                    // several days.
                    if (item.FRIDAY != " ")
                        schedule["Friday"].Add(item);
                    if (item.SATURDAY != " ")
                        schedule["Saturday"].Add(item);
                    if (item.SUNDAY != " ")
                        schedule["Sunday"].Add(item);
                    if (item.MONDAY != " ")
                        schedule["Monday"].Add(item);
                    if (item.TUESDAY != " ")
                        schedule["Tuesday"].Add(item);
                    if (item.WEDNESDAY != " ")
                        schedule["Wednesday"].Add(item);
                    if (item.THURSDAY != " ")
                        schedule["Thursday"].Add(item);
                }
                // Days are added Sunday first, so indexes 0–6 line up with checkDayOfToday and
                // with the day numbers Localnotification derives from these labels. Sessions
                // within a day are ordered by comparing the STARTTIME strings.
                ScheduleCollection.Add(new ScheduleCollection(LocalSchedule.LBLSun, schedule["Sunday"].OrderBy(subject => subject.STARTTIME).ToList()));
                ScheduleCollection.Add(new ScheduleCollection(LocalSchedule.LBLMon, schedule["Monday"].OrderBy(subject => subject.STARTTIME).ToList()));
                ScheduleCollection.Add(new ScheduleCollection(LocalSchedule.LBLTus, schedule["Tuesday"].OrderBy(subject => subject.STARTTIME).ToList()));
                ScheduleCollection.Add(new ScheduleCollection(LocalSchedule.LBLWen, schedule["Wednesday"].OrderBy(subject => subject.STARTTIME).ToList()));
                ScheduleCollection.Add(new ScheduleCollection(LocalSchedule.LBLThr, schedule["Thursday"].OrderBy(subject => subject.STARTTIME).ToList()));
                ScheduleCollection.Add(new ScheduleCollection(LocalSchedule.LBLFri, schedule["Friday"].OrderBy(subject => subject.STARTTIME).ToList()));
                ScheduleCollection.Add(new ScheduleCollection(LocalSchedule.LBLSat, schedule["Saturday"].OrderBy(subject => subject.STARTTIME).ToList()));
                // Runs only after the collection is filled, so the selected day index always
                // points at an existing group.
                checkDayOfToday();
            }
            catch (Exception e1)
            {             
                ExceptionHandler.ExcCatch(e1);
            }
            // After an exception this returns whatever ScheduleCollection holds at that moment,
            // which may be empty or partly filled.
            return ScheduleCollection;
        }
        private void checkDayOfToday()
        {
            try
            {
                // The day is matched by comparing enum names, e.g. "Wednesday" against
                // DaysOfWeek.Wednesday.ToString(), which gives index 3. If no name matches,
                // daysIndex keeps its previous value.
                var dayOfWeek = DateTime.Now.DayOfWeek.ToString();
                if (DaysOfWeek.Sunday.ToString() == dayOfWeek)
                    daysIndex = 0;
                else if (DaysOfWeek.Monday.ToString() == dayOfWeek)
                    daysIndex = 1;
                else if (DaysOfWeek.Tuesday.ToString() == dayOfWeek)
                    daysIndex = 2;
                else if (DaysOfWeek.Wednesday.ToString() == dayOfWeek)
                    daysIndex = 3;
                else if (DaysOfWeek.Thursday.ToString() == dayOfWeek)
                    daysIndex = 4;
                else if (DaysOfWeek.Friday.ToString() == dayOfWeek)
                    daysIndex = 5;
                else if (DaysOfWeek.Saturday.ToString() == dayOfWeek)
                    daysIndex = 6;
            }
            catch (Exception ex2)
            {
                ExceptionHandler.ExcCatch(ex2);
            }
        }
        public List<int> Minutes { get { return minutes; } }
        /// <summary>
        /// Private, so only code inside this class can change it. The setter acts only when the
        /// index actually changes, e.g. setting 2 stores SelectedIndex = 15. An index outside 0–6
        /// throws inside the try and is passed to ExcCatch.
        /// </summary>
        private int getMinutesSelectedIndex
        {
            get
            {
                return minutesSelectedIndex;
            }
            set
            {
                try
                {
                    if (minutesSelectedIndex != value)
                    {
                        minutesSelectedIndex = value;
                        OnPropertyChanged("getMinutesSelectedIndex");
                        SelectedIndex = Minutes[minutesSelectedIndex];
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                }
            }
        }

        /// <summary>
        /// Schedules one-off reminders for each session in ScheduleCollection, 14 weekly
        /// occurrences apiece. type is not read here.
        /// </summary>
        public async void Localnotification(int type)
        {
            try
            {
                // IsLoading is set here and cleared after the try, on success or on
                // failure.
                IsLoading = true;
                var time = DateTime.Now.ToLocalTime();
                var dayo = time.DayOfWeek;
                // DayOfWeek numbers Sunday as 0 through Saturday as 6, the same numbering used for
                // daynum below.
                int dayof = (int)DateTime.Today.DayOfWeek;
                var currentTerm = await StudentServ.sharedHelper().Chkterms();
                var termCode = currentTerm.TERMCODE;
                // Remove comes before Add because Properties.Add throws when the key already
                // exists.
                Xamarin.Forms.Application.Current.Properties.Remove("SavedTermValue");
                Xamarin.Forms.Application.Current.Properties.Add("SavedTermValue", termCode);
                // "PSelectedValue" holds an index into minutes stored as text. A missing key or an
                // index outside 0–6 throws, and nothing is scheduled.
                var p = Convert.ToInt32(Application.Current.Properties["PSelectedValue"].ToString());
                var d = minutes[p];

                if (scheduleItems != null)
                {
                    // Notification ids start at 100 and increase by one per notification, so the
                    // first session uses 100–113, the next 114–127, and so on.
                    var id = 100;
                    int daynum = 0;

                    // Each group's localized label is mapped back to a day number. Each label
                    // should match exactly one branch, as LoadSchedule created them.
                    foreach (var item in ScheduleCollection)
                    {
                        if (item.day == LocalSchedule.LBLSun)
                        {
                            daynum = 0;
                        }

                        if (item.day == LocalSchedule.LBLMon)
                        {
                            daynum = 1;
                        }

                        if (item.day == LocalSchedule.LBLTus)
                        {
                            daynum = 2;
                        }

                        if (item.day == LocalSchedule.LBLWen)
                        {
                            daynum = 3;
                        }

                        if (item.day == LocalSchedule.LBLThr)
                        {
                            daynum = 4;
                        }

                        if (item.day == LocalSchedule.LBLFri)
                        {
                            daynum = 5;
                        }

                        if (item.day == LocalSchedule.LBLSat)
                        {
                            daynum = 6;
                        }
                        foreach (var item1 in item.scheduleListByDay)

                        {
                            // STARTTIME is split at the first colon, so "8:30" gives hour 8 and
                            // minute 30. A value without a colon makes Substring throw, which ends
                            // the whole scheduling run.
                            int hour = int.Parse(item1.STARTTIME.Substring(0, item1.STARTTIME.IndexOf(":")));
                            int minute = int.Parse(item1.STARTTIME.Substring(item1.STARTTIME.IndexOf(":") + 1));
                            // Days until the next occurrence of that weekday. If today is Tuesday
                            // (2) and the class is on Sunday (0), then (0 - 2 + 7) % 7 = 5. A
                            // class on today's weekday gives 0, so it is scheduled for today.
                            DateTime tomorrow = DateTime.Today.AddDays((daynum - dayof + 7) % 7);
                            DateTime hourUtc = new DateTime(tomorrow.Year, tomorrow.Month, tomorrow.Day, hour, minute, 0);

                            // Fourteen iterations schedule week 0 through week 13 from the first
                            // occurrence.
                            for (int i = 0; i < 14; i++)
                            {
                                var sendNotificationNow = hourUtc.AddDays(7 * i);

                                Analytics.TrackEvent("LecturesNotification-Action");
                                // Each reminder fires d minutes before the class; with d = 15, an
                                // 8:30 session on the computed date fires at 8:15. The body is
                                // empty when BUILDINGCODE is empty, and otherwise gives the start
                                // time, building and room.
                                DependencyService.Get<ILocalNotifications>().Show(
                                    "محاضرة: " + item1.TITLE,
                                    item1.BUILDINGCODE.Length < 1 ? "" : LocalSchedule.NotificationStartAt + " " + item1.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + item1.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + item1.ROOMCODE,
                                    id++,
                                    sendNotificationNow.AddMinutes(-d));

                               
                            }
                        }

                    }
                }
            }
            catch (Exception ex1)
            {
                ExceptionHandler.ExcCatch(ex1);
            }
            IsLoading = false;
        }

#pragma warning disable CA1416
        public void iOSLocalNotification()
        {
            IsLoading = true;
            try
            {
                // SavingCurrentTerm is async void and is not awaited, so the term code may be
                // saved after the notifications below have been scheduled.
                SavingCurrentTerm();
              var  p = Convert.ToInt32(Application.Current.Properties["PSelectedValue"].ToString());
                // Same lead-time lookup as in Localnotification: the stored index selects the
                // minute value, e.g. index 1 gives 10.
                double d = minutes[p];
                if (scheduleItems != null)
                {
                    int day = 0;
                    // Ids start at 0 and increase by one per class-day across all items.
                    int id = 0;

                    foreach (var item in scheduleItems)
                    {

                        if (item.FRIDAY != " ")
                        {

                            // Day numbers here run from 1 for Sunday to 7 for Saturday, so Friday
                            // is 6. This differs from the 0–6 scheme in Localnotification.
                            day = 6;
                            // Lead time is subtracted in seconds. For example, "08:30" is 30600 s,
                            // and with d = 15 that is 30600 - 900 = 29700 s, which is 08:15.
                            TimeSpan time = TimeSpan.FromSeconds((TimeSpan.Parse(item.STARTTIME).TotalSeconds - (d * 60)));
                            // Formatting as hh:mm and splitting at the colon turns the shifted
                            // time back into the hour and minute the service expects.
                            var currenttime = time.ToString(@"hh\:mm");
                            int hour = int.Parse(currenttime.Substring(0, currenttime.IndexOf(":")));
                            int minute = int.Parse(currenttime.Substring(currenttime.IndexOf(":") + 1));
                            Analytics.TrackEvent("LecturesNotification-Action");
                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(
                                id++,
                                   day,
                                   hour,
                                   minute,
                                "محاضرة: " + item.TITLE,
                                item.BUILDINGCODE.Length < 1 ? "" : LocalSchedule.NotificationStartAt + " " + item.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + item.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + item.ROOMCODE);
                        }
                        if (item.SATURDAY != " ")
                        {
                            day = 7;
                            TimeSpan time = TimeSpan.FromSeconds((TimeSpan.Parse(item.STARTTIME).TotalSeconds - (d * 60)));
                            var currenttime = time.ToString(@"hh\:mm");
                            int hour = int.Parse(currenttime.Substring(0, currenttime.IndexOf(":")));
                            int minute = int.Parse(currenttime.Substring(currenttime.IndexOf(":") + 1));
                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(
                                 id++,
                                    day,
                                    hour,
                                    minute,
                                 "محاضرة: " + item.TITLE,
                                 item.BUILDINGCODE.Length < 1 ? "" : LocalSchedule.NotificationStartAt + " " + item.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + item.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + item.ROOMCODE);
                        }
                        if (item.SUNDAY != " ")
                        {
                            day = 1;
                            TimeSpan time = TimeSpan.FromSeconds((TimeSpan.Parse(item.STARTTIME).TotalSeconds - (d * 60)));
                            var currenttime = time.ToString(@"hh\:mm");
                            int hour = int.Parse(currenttime.Substring(0, currenttime.IndexOf(":")));
                            int minute = int.Parse(currenttime.Substring(currenttime.IndexOf(":") + 1));
                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(
                                  id++,
                                     day,
                                     hour,
                                     minute,
                                  "محاضرة: " + item.TITLE,
                                  item.BUILDINGCODE.Length < 1 ? "" : LocalSchedule.NotificationStartAt + " " + item.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + item.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + item.ROOMCODE);
                        }
                        if (item.MONDAY != " ")
                        {
                            day = 2;
                            TimeSpan time = TimeSpan.FromSeconds((TimeSpan.Parse(item.STARTTIME).TotalSeconds - (d * 60)));
                            var currenttime = time.ToString(@"hh\:mm");
                            int hour = int.Parse(currenttime.Substring(0, currenttime.IndexOf(":")));
                            int minute = int.Parse(currenttime.Substring(currenttime.IndexOf(":") + 1));
                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(
                                  id++,
                                     day,
                                     hour,
                                     minute,
                                  "محاضرة: " + item.TITLE,
                                  item.BUILDINGCODE.Length < 1 ? "" : LocalSchedule.NotificationStartAt + " " + item.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + item.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + item.ROOMCODE);
                        }
                        if (item.TUESDAY != " ")
                        {
                            day = 3;
                            TimeSpan time = TimeSpan.FromSeconds((TimeSpan.Parse(item.STARTTIME).TotalSeconds - (d * 60)));
                            var currenttime = time.ToString(@"hh\:mm");
                            int hour = int.Parse(currenttime.Substring(0, currenttime.IndexOf(":")));
                            int minute = int.Parse(currenttime.Substring(currenttime.IndexOf(":") + 1));
                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(
                                  id++,
                                     day,
                                     hour,
                                     minute,
                                  "محاضرة: " + item.TITLE,
                                  item.BUILDINGCODE.Length < 1 ? "" : LocalSchedule.NotificationStartAt + " " + item.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + item.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + item.ROOMCODE);
                        }
                        if (item.WEDNESDAY != " ")
                        {
                            day = 4;
                            TimeSpan time = TimeSpan.FromSeconds((TimeSpan.Parse(item.STARTTIME).TotalSeconds - (d * 60)));
                            var currenttime = time.ToString(@"hh\:mm");
                            int hour = int.Parse(currenttime.Substring(0, currenttime.IndexOf(":")));
                            int minute = int.Parse(currenttime.Substring(currenttime.IndexOf(":") + 1));
                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(
                                  id++,
                                     day,
                                     hour,
                                     minute,
                                  "محاضرة: " + item.TITLE,
                                  item.BUILDINGCODE.Length < 1 ? "" : LocalSchedule.NotificationStartAt + " " + item.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + item.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + item.ROOMCODE);
                        }
                        if (item.THURSDAY != " ")
                        {
                            day = 5;
                            TimeSpan time = TimeSpan.FromSeconds((TimeSpan.Parse(item.STARTTIME).TotalSeconds - (d * 60)));
                            var currenttime = time.ToString(@"hh\:mm");
                            int hour = int.Parse(currenttime.Substring(0, currenttime.IndexOf(":")));
                            int minute = int.Parse(currenttime.Substring(currenttime.IndexOf(":") + 1));
                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(
                                  id++,
                                     day,
                                     hour,
                                     minute,
                                  "محاضرة: " + item.TITLE,
                                  item.BUILDINGCODE.Length < 1 ? "" : LocalSchedule.NotificationStartAt + " " + item.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + item.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + item.ROOMCODE);
                        }


                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
            IsLoading = false;
        }

        /// <summary>
        /// Fetches the current term and stores its code under "SavedTermValue", replacing any
        /// earlier value. Callers that don't await it continue before this finishes.
        /// </summary>
        private async void SavingCurrentTerm()
        {
            try
            {
                var currentTerm = await StudentServ.sharedHelper().Chkterms();
                var termCode = currentTerm.TERMCODE;
                Xamarin.Forms.Application.Current.Properties.Remove("SavedTermValue");
                Xamarin.Forms.Application.Current.Properties.Add("SavedTermValue", termCode);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }



#pragma warning restore CA1416
        #region Student
        /// <summary>
        /// Fetches the students in a section using the schedule's CRN and TERM. Returns null when
        /// there is no list, when the first entry has no STUDENT_NAME, or on error.
        /// </summary>
        public async Task<ObservableCollection<SectionStudent>> getStudentsForSchedule(Schedule schedule ,bool isMsg)
        {
            try
            {
                IsLoading = true;
                var rootStudentSchedule = await StudentServ.sharedHelper().getSectionStudents(schedule.CRN , schedule.TERM);
                if (rootStudentSchedule?.SectionStudents != null)
                {
                    // students is seeded with the full response before the loops below. The loops
                    // add an entry only if no student already in the list has the same MSG value.
                    students = new ObservableCollection<SectionStudent>(rootStudentSchedule.SectionStudents);
                    if (rootStudentSchedule != null && rootStudentSchedule?.SectionStudents != null)
                    {
                        // With exactly one entry, the loop runs only when that entry's MSG is null
                        // or empty.
                        if (rootStudentSchedule?.SectionStudents?.Count == 1)
                        {
                            if (string.IsNullOrEmpty(rootStudentSchedule.SectionStudents[0].MSG))
                                foreach (var item in rootStudentSchedule.SectionStudents)
                                {
                                    if (!students.Any(x => x.MSG == item.MSG))
                                        students.Add(item);
                                   
                                }
                        }
                        else
                        {
                            foreach (var item in rootStudentSchedule.SectionStudents)
                            {
                                if (!students.Any(x => x.MSG == item.MSG))
                                    students.Add(item);
                               
                            }
                        }
                    }
                   
                    // A null name on the first entry is treated as a response carrying no
                    // students. An empty list makes students[0] throw, and the catch then returns
                    // null.
                    if (students[0].STUDENT_NAME == null)
                        return null;
                    // IsLoading is reset here, and the finally block also clears it for the null
                    // returns and the catch.
                    IsLoading = false;
                    return students;
                }
                return null;
            }
            catch (Exception exception)
            {
                ExceptionHandler.ExcCatch(exception);
                // The finally block still runs after this return, so IsLoading ends up false on
                // every exit path.
                return null;
            }
            finally
            {
                IsLoading = false;
            }
}
#endregion
    #endregion
    }
}
