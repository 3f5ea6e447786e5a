/*
 * Loads a class timetable, either the employee (DOCTOR_TYPE) schedule or the student schedule,
 * groups it by weekday, fetches a section's student list, and schedules class reminders through
 * platform services. LoadSchedule fills the scheduleItems field and returns a day-keyed map.
 * Localnotification uses that map for one-shot reminders over fourteen weeks. iOSLocalNotification
 * reads scheduleItems directly for weekly reminders, so LoadSchedule must finish before it runs.
 * Both reminder paths read the lead-time index saved under PSelectedValue and store the current
 * term code under SavedTermValue, and results reach the page through fireAlert and
 * studentsDataChangedEvent, which are raised without null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using PELDADOR.Helpers;
using PELDADOR.Models;
using CytaRex.Interfaces;
using CytaRex.Localization;
using CytaRex.Localization.Academic;
using CytaRex.Models;
using CytaRex.PluginsHelp.LocalNotifications.Abstractions;
using CytaRex.ViewModels;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CytaRex
{
    public class ScheduleViewModel : BaseViewModel
    {

        /// <summary>
        /// Type codes compared by LoadSchedule and Localnotification; any value other than
        /// DOCTOR_TYPE makes LoadSchedule fetch the student schedule.
        /// </summary>
        public static int DOCTOR_TYPE = 2;
        public static int STUDENT_TYPE = 3;

        /// <summary>
        /// Read by SavingCurrentTerm; iOSLocalNotification assigns it before calling that method,
        /// while Localnotification uses its own parameter of the same name instead.
        /// </summary>
        IDefaultsInterface defaultsInterface { get; set; }

        /// <summary>
        /// Day-keyed map last produced by LoadSchedule inside Localnotification; it keeps its old
        /// value when Localnotification is called with a type code other than student or doctor.
        /// </summary>
        Dictionary<string, List<Schedule>> schNot;
        private List<SectionStudent> _students;
        public List<SectionStudent> students
        {
            get
            {

                return _students;
            }
            set
            {
                SetProperty(ref _students, value);

            }
        }

        /// <summary>
        /// Flat list from the most recent LoadSchedule, reset to null at the start of each load and
        /// left null when the server returns a message, in which case iOSLocalNotification
        /// schedules nothing.
        /// </summary>
        List<Schedule> scheduleItems;
        public event FireAlert fireAlert;
        public delegate void studentsDataChangedDelegate(Boolean isEmpty, Boolean isMsg);
        public event studentsDataChangedDelegate studentsDataChangedEvent;
        public delegate void FireAlert(string title, string alert);
        public ScheduleViewModel()
        {

        }

        /// <summary>
        /// Fetches the students of the schedule's section by CRN and term, then raises
        /// studentsDataChangedEvent with isMsg passed through unchanged. isEmpty stays true when
        /// there is no reply or when a single entry carries MSG. A null student list, an empty list
        /// or real entries all report false, and only the last two replace students.
        /// </summary>
        public async void getStudentsForSchedule(Schedule schedule, Boolean isMsg)
        {
            IsLoading = true;

            RootObject respond = await EmployeeServiceHelper.sharedHelper().getSectionStudents(schedule.CRN, schedule.TERM);

            Boolean isEmpty = true;
            if (respond != null)
            {
                if (respond.SectionStudents == null)
                {
                    isEmpty = false;
                }
                else if (respond.SectionStudents.Count == 1)
                {
                    if (!string.IsNullOrEmpty(respond.SectionStudents[0].MSG))
                    {
                        isEmpty = true;
                    }
                    else
                    {
                        isEmpty = false;
                        students = respond.SectionStudents;
                    }

                }
                else
                {
                    isEmpty = false;
                    students = respond.SectionStudents;
                }
            }
            IsLoading = false;

            // Invoked without a null check, so a handler must be attached before this method runs.
            studentsDataChangedEvent(isEmpty, isMsg);
        }
        /// <summary>
        /// Returns null when the server gives no list or a message, and also when a failure happens
        /// before the day map exists. A failure while filling the map returns the partly filled map
        /// after the network alert.
        /// </summary>
        public async Task<Dictionary<string, List<Schedule>>> LoadSchedule(int type)
        {
            Dictionary<string, List<Schedule>> schedule = null;

            try
            {
                IsLoading = true;

                scheduleItems = null;

                if (type == DOCTOR_TYPE)
                {
                    List<DoctorSchedule> doctorScheduleItems =
                        await EmployeeServiceHelper.sharedHelper().GetDoctorSchedule();

                    // A reply whose first entry has MSG set carries a message instead of classes;
                    // an empty list carries no message and is taken as no classes.
                    if (doctorScheduleItems != null && (!doctorScheduleItems.Any() || doctorScheduleItems[0].MSG == null))
                        scheduleItems = doctorScheduleItems.Cast<Schedule>().ToList();

                    // If GetDoctorSchedule returned null, Any throws here and the catch below
                    // reports it as a network error.
                    if (doctorScheduleItems.Any() && doctorScheduleItems[0].MSG != null)
                    {
                        fireAlert("", doctorScheduleItems[0].MSG != null ? doctorScheduleItems[0].MSG.ToString() : "");
                    }
                }
                else
                {
                    List<StudentSchedule> studentScheduleItems =
                        await StudentServicesHelper.sharedHelper().GetStudentSchedule();
                    
                    // A null student list leaves scheduleItems null without an alert, so the
                    // caller just gets null.
                    if (studentScheduleItems != null)
                    {
                        if (studentScheduleItems.Any() && studentScheduleItems[0].MSG != null)
                        {
                            fireAlert("", studentScheduleItems[0].MSG != null ? studentScheduleItems[0].MSG.ToString() : "");
                        }
                        else
                        {
                            scheduleItems = studentScheduleItems.Cast<Schedule>().ToList();
                        }

                    }
                }

                if (scheduleItems == null)
                {
                    IsLoading = false;
                    return null;
                }
                // All seven day lists exist even when empty, so callers can index any day name
                // without a key check.
                schedule = new Dictionary<string, List<Schedule>>();
                schedule.Add("Friday", new List<Schedule>());
                schedule.Add("Saturday", new List<Schedule>());
                schedule.Add("Sunday", new List<Schedule>());
                schedule.Add("Monday", new List<Schedule>());
                schedule.Add("Tuesday", new List<Schedule>());
                schedule.Add("Wednesday", new List<Schedule>());
                schedule.Add("Thursday", new List<Schedule>());

                // A day field holding a single space means no class that day; any other value,
                // including empty or null, files the item under that day. An item with MONDAY "M",
                // WEDNESDAY "W" and spaces elsewhere lands in both the Monday and the Wednesday
                // lists.
                foreach (Schedule scheduleItem in scheduleItems)
                {
                    if (scheduleItem.FRIDAY != " ")
                        schedule["Friday"].Add(scheduleItem);

                    if (scheduleItem.SATURDAY != " ")
                        schedule["Saturday"].Add(scheduleItem);

                    if (scheduleItem.SUNDAY != " ")
                        schedule["Sunday"].Add(scheduleItem);

                    if (scheduleItem.MONDAY != " ")
                        schedule["Monday"].Add(scheduleItem);

                    if (scheduleItem.TUESDAY != " ")
                        schedule["Tuesday"].Add(scheduleItem);

                    if (scheduleItem.WEDNESDAY != " ")
                        schedule["Wednesday"].Add(scheduleItem);

                    if (scheduleItem.THURSDAY != " ")
                        schedule["Thursday"].Add(scheduleItem);

                }

                IsLoading = false;

            }
            catch (Exception err)
            {
                Crashes.TrackError(err);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
            return schedule;
        }

        /// <summary>
        /// Reminder lead times in minutes. The value stored under PSelectedValue is an index into
        /// this list, so 2 means 15 minutes and anything outside 0 to 6 throws.
        /// </summary>
        private List<int> minutes = new List<int>() { 5, 10, 15, 30, 60, 90, 120 };
        public List<int> Minutes
        {
            get
            {
                return minutes;
            }
        }

        private int minutesSelectedIndex;
        /// <summary>
        /// Setting a new index raises the change and copies the matching minute count, not the
        /// index, into SelectedIndex; index 3 stores 30. Setting the same index again does nothing.
        /// </summary>
        private int getMinutesSelectedIndex
        {
            get
            {
                return minutesSelectedIndex;
            }
            set
            {
                if (minutesSelectedIndex != value)
                {
                    minutesSelectedIndex = value;
                    OnPropertyChanged("getMinutesSelectedIndex");
                    SelectedIndex = Minutes[minutesSelectedIndex];
                }
            }
        }

        int SelectedIndex;
        /// <summary>
        /// Loads the schedule for student or doctor type codes, saves the current term code, then
        /// schedules one-shot reminders for each class on each of the next fourteen weeks. The
        /// defaultsInterface parameter hides the property of the same name, so the property is left
        /// untouched. Errors in the term save and in the scheduling loop are logged to Crashes; one
        /// inside the loop ends scheduling for the remaining classes.
        /// </summary>
        public async void Localnotification(int type, IDefaultsInterface defaultsInterface)
        {
            IsLoading = true;

            // DayOfWeek counts Sunday as 0 through Saturday as 6, the same numbering used for wd
            // below.
            int dayof = (int)DateTime.Today.DayOfWeek;

            if (type == STUDENT_TYPE || type == DOCTOR_TYPE)
            {
                try
                {

                    schNot = await LoadSchedule(type);
                }
                catch (Exception err)
                {
                    Crashes.TrackError(err);
                }
            }

            var currentTerm = await StudentServicesHelper.sharedHelper().Chkterms();
            String tCode = currentTerm.TERMCODE;

            try
            {
                defaultsInterface.SetValueForKey(value: tCode, key: "SavedTermValue");
            }
            catch (Exception error)
            {
                Crashes.TrackError(error);
            }
            try
            {
                // Reads the saved lead-time index. A missing key or a non-numeric value throws and
                // is caught below, so no reminders are scheduled.
                int x = Convert.ToInt32(defaultsInterface.GetValueForKey("PSelectedValue").ToString());
                int s = Minutes[x];
                if (schNot != null)
                {


                    // Notification ids start at 100 and rise by one per reminder across all
                    // classes and weeks, so a schedule with 3 class slots uses ids 100 to 141.
                    int NotificationCounter = 100;

                    int wd = 0;
                    // Maps each day key to its DayOfWeek number in wd. List.ToString returns the
                    // type name, never an empty string, so only the key decides the value.
                    foreach (KeyValuePair<string, List<Schedule>> entry in schNot)
                    {
                        if (entry.Key.ToString().ToUpper().Trim() == "SUNDAY" && entry.Value.ToString().Trim() != "")
                        {
                            wd = 0;
                        }
                        if (entry.Key.ToString().ToUpper().Trim() == "MONDAY" && entry.Value.ToString().Trim() != "")
                        {
                            wd = 1;
                        }
                        if (entry.Key.ToString().ToUpper().Trim() == "TUESDAY" && entry.Value.ToString().Trim() != "")
                        {
                            wd = 2;
                        }
                        if (entry.Key.ToString().ToUpper().Trim() == "WEDNESDAY" && entry.Value.ToString().Trim() != "")
                        {
                            wd = 3;
                        }
                        if (entry.Key.ToString().ToUpper().Trim() == "THURSDAY" && entry.Value.ToString().Trim() != "")
                        {
                            wd = 4;
                        }

                        if (entry.Key.ToString().ToUpper().Trim() == "FRIDAY" && entry.Value.ToString().Trim() != "")
                        {
                            wd = 5;
                        }
                        if (entry.Key.ToString().ToUpper().Trim() == "SATURDAY" && entry.Value.ToString().Trim() != "")
                        {
                            wd = 6;
                        }

                        foreach (Schedule s_schedule in entry.Value)
                        {


                            // STARTTIME is split at its first colon into hour and minute, so
                            // "13:45" gives h 13 and m 45; a value without a colon throws.
                            int h = int.Parse(s_schedule.STARTTIME.Substring(0, s_schedule.STARTTIME.IndexOf(":")));
                            int m = int.Parse(s_schedule.STARTTIME.Substring(s_schedule.STARTTIME.IndexOf(":") + 1));

                            // Moves to the next date with that weekday, counting today. On a
                            // Tuesday (dayof 2), a Sunday class (wd 0) gives (0 - 2 + 7) % 7 = 5
                            // days ahead. A Tuesday class gives 0, which is today, even if its
                            // hour has already passed.
                            DateTime today = DateTime.Today.AddDays((wd - dayof + 7) % 7);
                            DateTime classTime = new DateTime(today.Year, today.Month, today.Day, h, m, 0);


                            // Schedules 14 weekly copies, each fired s minutes before class. A
                            // Monday 10:30 class with s = 15 gets reminders at 10:15 on the coming
                            // Monday and on the 13 Mondays after it.
                            for (int i = 0; i < 14; i++)
                            {
                                DateTime futureDT = classTime.AddDays(7 * i);
                                // The title is a fixed Arabic prefix plus the course title. The
                                // body lists start time, building and room only when BUILDINGCODE
                                // is non-empty; otherwise it is blank.
                                DependencyService.Get<ILocalNotifications>().Show("محاضرة: " + s_schedule.TITLE, ((s_schedule.BUILDINGCODE.Length >= 1) ? LocalSchedule.NotificationStartAt + " " + s_schedule.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + s_schedule.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + s_schedule.ROOMCODE : ""), NotificationCounter++, futureDT.AddMinutes(-s));
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                Crashes.TrackError(error);
            }

        }


        /// <summary>
        /// Schedules repeating weekly reminders from scheduleItems, so LoadSchedule must have
        /// completed first; with no items nothing is scheduled. The parameter is stored in the
        /// property before SavingCurrentTerm, which reads that property. SavingCurrentTerm is not
        /// awaited, so the term save may finish after this method returns. Weekdays here run from 1
        /// for Sunday to 7 for Saturday, unlike the 0 to 6 numbering in Localnotification.
        /// </summary>
        public void iOSLocalNotification(IDefaultsInterface defaultsInterface)
        {
            IsLoading = true;
            try
            {
                this.defaultsInterface = defaultsInterface;
                SavingCurrentTerm();
                int x = Convert.ToInt32(defaultsInterface.GetValueForKey("PSelectedValue").ToString());
                double s = Minutes[x];

                if (scheduleItems != null)
                {
                    int day;


                    // Ids restart at 0 on every call and rise by one per class day, below the 100
                    // start used by Localnotification.
                    int NotificationCounter = 0;

                    foreach (Schedule scheduleItem in scheduleItems)
                    {
                        // Subtracts the lead time from the start time and reads hour and minute
                        // back from the hh:mm text. A 08:10 start with s = 15 gives 07:55, so hour
                        // 7 and minute 55. The weekday passed is still the class day.
                        if (scheduleItem.FRIDAY != " ")
                        {
                            day = 6;
                            TimeSpan reminderTime = TimeSpan.FromSeconds(TimeSpan.Parse(scheduleItem.STARTTIME).TotalSeconds - (s * 60));
                            String reminderClock = reminderTime.ToString(@"hh\:mm");

                            var hour = int.Parse(reminderClock.Substring(0, reminderClock.IndexOf(":")));
                            int m = int.Parse(reminderClock.Substring(reminderClock.IndexOf(":") + 1));

                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(NotificationCounter++, day, hour, m, "محاضرة: " + scheduleItem.TITLE,
                            ((scheduleItem.BUILDINGCODE.Length >= 1) ? LocalSchedule.NotificationStartAt + " " + scheduleItem.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + scheduleItem.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + scheduleItem.ROOMCODE : ""));
                        }

                        // Same steps as the Friday block, with Saturday as day 7.
                        if (scheduleItem.SATURDAY != " ")
                        {
                            day = 7;
                            TimeSpan reminderTime = TimeSpan.FromSeconds(TimeSpan.Parse(scheduleItem.STARTTIME).TotalSeconds - (s * 60));
                            String reminderClock = reminderTime.ToString(@"hh\:mm");

                            var hour = int.Parse(reminderClock.Substring(0, reminderClock.IndexOf(":")));
                            int m = int.Parse(reminderClock.Substring(reminderClock.IndexOf(":") + 1));

                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(NotificationCounter++, day, hour, m, "محاضرة: " + scheduleItem.TITLE,
                            ((scheduleItem.BUILDINGCODE.Length >= 1) ? LocalSchedule.NotificationStartAt + " " + scheduleItem.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + scheduleItem.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + scheduleItem.ROOMCODE : ""));
                        }

                        // Sunday is day 1 in this numbering, and each later weekday adds one up to
                        // Thursday as 5.
                        if (scheduleItem.SUNDAY != " ")
                        {
                            day = 1;
                            TimeSpan reminderTime = TimeSpan.FromSeconds(TimeSpan.Parse(scheduleItem.STARTTIME).TotalSeconds - (s * 60));
                            String reminderClock = reminderTime.ToString(@"hh\:mm");

                            var hour = int.Parse(reminderClock.Substring(0, reminderClock.IndexOf(":")));
                            int m = int.Parse(reminderClock.Substring(reminderClock.IndexOf(":") + 1));

                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(NotificationCounter++, day, hour, m, "محاضرة: " + scheduleItem.TITLE,
                            ((scheduleItem.BUILDINGCODE.Length >= 1) ? LocalSchedule.NotificationStartAt + " " + scheduleItem.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + scheduleItem.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + scheduleItem.ROOMCODE : ""));
                        }

                        if (scheduleItem.MONDAY != " ")
                        {
                            day = 2;
                            TimeSpan reminderTime = TimeSpan.FromSeconds(TimeSpan.Parse(scheduleItem.STARTTIME).TotalSeconds - (s * 60));
                            String reminderClock = reminderTime.ToString(@"hh\:mm");

                            var hour = int.Parse(reminderClock.Substring(0, reminderClock.IndexOf(":")));
                            int m = int.Parse(reminderClock.Substring(reminderClock.IndexOf(":") + 1));

                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(NotificationCounter++, day, hour, m, "محاضرة: " + scheduleItem.TITLE,
                            ((scheduleItem.BUILDINGCODE.Length >= 1) ? LocalSchedule.NotificationStartAt + " " + scheduleItem.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + scheduleItem.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + scheduleItem.ROOMCODE : ""));
                        }

                        if (scheduleItem.TUESDAY != " ")
                        {
                            day = 3;
                            TimeSpan reminderTime = TimeSpan.FromSeconds(TimeSpan.Parse(scheduleItem.STARTTIME).TotalSeconds - (s * 60));
                            String reminderClock = reminderTime.ToString(@"hh\:mm");

                            var hour = int.Parse(reminderClock.Substring(0, reminderClock.IndexOf(":")));
                            int m = int.Parse(reminderClock.Substring(reminderClock.IndexOf(":") + 1));

                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(NotificationCounter++, day, hour, m, "محاضرة: " + scheduleItem.TITLE,
                            ((scheduleItem.BUILDINGCODE.Length >= 1) ? LocalSchedule.NotificationStartAt + " " + scheduleItem.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + scheduleItem.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + scheduleItem.ROOMCODE : ""));
                        }

                        if (scheduleItem.WEDNESDAY != " ")
                        {
                            day = 4;
                            TimeSpan reminderTime = TimeSpan.FromSeconds(TimeSpan.Parse(scheduleItem.STARTTIME).TotalSeconds - (s * 60));
                            String reminderClock = reminderTime.ToString(@"hh\:mm");

                            var hour = int.Parse(reminderClock.Substring(0, reminderClock.IndexOf(":")));
                            int m = int.Parse(reminderClock.Substring(reminderClock.IndexOf(":") + 1));

                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(NotificationCounter++, day, hour, m, "محاضرة: " + scheduleItem.TITLE,
                            ((scheduleItem.BUILDINGCODE.Length >= 1) ? LocalSchedule.NotificationStartAt + " " + scheduleItem.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + scheduleItem.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + scheduleItem.ROOMCODE : ""));
                        }

                        if (scheduleItem.THURSDAY != " ")
                        {
                            day = 5;
                            TimeSpan reminderTime = TimeSpan.FromSeconds(TimeSpan.Parse(scheduleItem.STARTTIME).TotalSeconds - (s * 60));
                            String reminderClock = reminderTime.ToString(@"hh\:mm");

                            var hour = int.Parse(reminderClock.Substring(0, reminderClock.IndexOf(":")));
                            int m = int.Parse(reminderClock.Substring(reminderClock.IndexOf(":") + 1));

                            DependencyService.Get<ISchedLocalNotification>().LocalNotifaction_iOS(NotificationCounter++, day, hour, m, "محاضرة: " + scheduleItem.TITLE,
                            ((scheduleItem.BUILDINGCODE.Length >= 1) ? LocalSchedule.NotificationStartAt + " " + scheduleItem.STARTTIME + " " + LocalSchedule.NotificationLoc + " " + scheduleItem.BUILDINGCODE + " " + LocalSchedule.NotificationRoomNo + " " + scheduleItem.ROOMCODE : ""));
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Crashes.TrackError(err);
            }

            IsLoading = false;
        }

        /// <summary>
        /// Fetches the current term and stores its TERMCODE under SavedTermValue through the
        /// defaultsInterface property, which must be set before the call. A failure in the store
        /// step is logged, not raised.
        /// </summary>
        async void SavingCurrentTerm()
        {
            var currentTerm = await StudentServicesHelper.sharedHelper().Chkterms();
            String tCode = currentTerm.TERMCODE;

            try
            {
                defaultsInterface.SetValueForKey(value: tCode, key: "SavedTermValue");
            }
            catch (Exception err)
            {
                Crashes.TrackError(err);
            }
        }

    }

}
