/*
 * Writes a course timetable into an Android calendar through the calendar content provider.
 * addEventWithScheduleItems first buckets every day from now until the end date by weekday, with
 * Friday at index 0 through Thursday at index 6. For each schedule and each weekday it is marked
 * on, addEventWithScheduleAndDates then inserts one event per date plus a 30-minute alert
 * reminder. Event times are built by GetDateTimeMS from the bucketed date and the schedule's HH:mm
 * start and end strings.
 */
using System;
using System.Collections.Generic;
using PELDADOR.Models;

using Java.Util;
using Android.Content;
using Android.Provider;
using Android.Net;

namespace CytaRex.Droid.controllers
{
    class CalendarInterface
    {
        private int _calId;
        ContentResolver c;

        /// <summary>
        /// Only sets the calendar id; the resolver that the insert calls go through is supplied by
        /// the other constructor.
        /// </summary>
        public CalendarInterface(int _calId)
        {
            this._calId = _calId;
        }

        public CalendarInterface(ContentResolver c, int _calId)
        {
            this.c = c;
            this._calId = _calId;
        }

        public void addEventWithScheduleItems(List<Schedule> scheduleItems, DateTime endDate)
        {


            DateTime startDate = DateTime.Now;
            List<List<DateTime>> dates = getDateByDayOfWeek(startDate, endDate);

            foreach (Schedule schedule in scheduleItems)
            {


                // A day field holding exactly one space means no class that day; any other value,
                // including an empty string or null, adds events on every matching date.
                if (schedule.FRIDAY != " ")
                {
                    // The index order must match getDateByDayOfWeek, where Friday is bucket 0 and
                    // Thursday is bucket 6.
                    addEventWithScheduleAndDates(schedule, dates[0]);
                }
                if (schedule.SATURDAY != " ")
                {

                    addEventWithScheduleAndDates(schedule, dates[1]);
                }
                if (schedule.SUNDAY != " ")
                {

                    addEventWithScheduleAndDates(schedule, dates[2]);
                }
                if (schedule.MONDAY != " ")
                {

                    addEventWithScheduleAndDates(schedule, dates[3]);
                }
                if (schedule.TUESDAY != " ")
                {

                    addEventWithScheduleAndDates(schedule, dates[4]);
                }
                if (schedule.WEDNESDAY != " ")
                {

                    addEventWithScheduleAndDates(schedule, dates[5]);
                }
                if (schedule.THURSDAY != " ")
                {

                    addEventWithScheduleAndDates(schedule, dates[6]);
                }
            }
        }

        public void addEventWithScheduleAndDates(Schedule scheduleItem, List<DateTime> dates)
        {
            foreach (DateTime date in dates)
            {
                // Schedules without both times add nothing, but the dates are still iterated.
                if (!String.IsNullOrEmpty(scheduleItem.STARTTIME) && !String.IsNullOrEmpty(scheduleItem.ENDTIME))
                {

                    // A string such as "09:30" parses to hour 9 and minute 30; only Hour and
                    // Minute are used, so the date part of the parse is ignored.
                    DateTime startTime = DateTime.ParseExact(scheduleItem.STARTTIME, "HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                    DateTime endTime = DateTime.ParseExact(scheduleItem.ENDTIME, "HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                    ContentValues eventValues = new ContentValues();
                    eventValues.Put(CalendarContract.Events.InterfaceConsts.CalendarId, _calId);
                    eventValues.Put(CalendarContract.Events.InterfaceConsts.Title, "Section: " + scheduleItem.SECTION + "-" + scheduleItem.TITLE + ".");
                    eventValues.Put(CalendarContract.Events.InterfaceConsts.Description, "CRN: " + scheduleItem.CRN + "-Course" + scheduleItem.COURSE + Environment.NewLine + "Added by CYTAREX.");
                    eventValues.Put(CalendarContract.Events.InterfaceConsts.Dtstart, GetDateTimeMS(date.Year, date.Month, date.Day, startTime.Hour, startTime.Minute));
                    eventValues.Put(CalendarContract.Events.InterfaceConsts.Dtend, GetDateTimeMS(date.Year, date.Month, date.Day, endTime.Hour, endTime.Minute));
                    // The millisecond values themselves come from GetDateTimeMS, which builds them
                    // in the device's default time zone.
                    eventValues.Put(CalendarContract.Events.InterfaceConsts.EventTimezone, "UTC");
                    eventValues.Put(CalendarContract.Events.InterfaceConsts.EventEndTimezone, "UTC");
                    Android.Net.Uri uri = c.Insert(CalendarContract.Events.ContentUri, eventValues);



                    Console.WriteLine("Uri for new event: {0}", uri);


                    // The provider returns a URI ending in the new event's id, for example
                    // ".../events/42" gives 42, which links the reminder to that event.
                    long eventID = long.Parse(uri.LastPathSegment);
                    ContentValues reminders = new ContentValues();
                    // The reminder fires 30 minutes before the start as an alert.
                    reminders.Put(CalendarContract.Reminders.InterfaceConsts.Minutes, 30);
                    reminders.Put(CalendarContract.Reminders.InterfaceConsts.EventId, eventID);
                    reminders.Put(CalendarContract.Reminders.InterfaceConsts.Method, (int)CalendarReminderMethod.Alert);

                    c.Insert(CalendarContract.Reminders.ContentUri, reminders);


                }
            }
        }
        /// <summary>
        /// Walks one day at a time from startDate while it is before endDate, keeping startDate's
        /// time of day. For example, Wednesday 10:00 to the next Monday 09:00 yields Wednesday
        /// through Sunday (five dates), because Monday 10:00 is not earlier than Monday 09:00. If
        /// startDate is not before endDate, all seven lists stay empty.
        /// </summary>
        List<List<DateTime>> getDateByDayOfWeek(DateTime startDate, DateTime endDate)
        {
            List<List<DateTime>> dates = new List<List<DateTime>>();
            for (int i = 0; i < 7; i++)
            {
                dates.Add(new List<DateTime>());
            }
            while (startDate < endDate)
            {
                switch (startDate.DayOfWeek)
                {
                    case DayOfWeek.Friday:
                        dates[0].Add(startDate);
                        break;
                    case DayOfWeek.Saturday:
                        dates[1].Add(startDate);
                        break;
                    case DayOfWeek.Sunday:
                        dates[2].Add(startDate);
                        break;
                    case DayOfWeek.Monday:
                        dates[3].Add(startDate);
                        break;
                    case DayOfWeek.Tuesday:
                        dates[4].Add(startDate);
                        break;
                    case DayOfWeek.Wednesday:
                        dates[5].Add(startDate);
                        break;
                    case DayOfWeek.Thursday:
                        dates[6].Add(startDate);
                        break;
                }

                startDate = startDate.Add(new TimeSpan(1, 0, 0, 0, 0));
            }
            return dates;
        }

        /// <summary>
        /// Starts from the current instant in the default zone, so the seconds and milliseconds of
        /// "now" are kept. The month is converted to Java's zero-based form, so March (3) is set as
        /// 2.
        /// </summary>
        long GetDateTimeMS(int yr, int month, int day, int hr, int min)
        {


            Java.Util.Calendar thedate = Java.Util.Calendar.GetInstance(Java.Util.TimeZone.Default);

            thedate.Set(Java.Util.CalendarField.DayOfMonth, day);
            thedate.Set(Java.Util.CalendarField.HourOfDay, hr);
            thedate.Set(Java.Util.CalendarField.Minute, min);
            thedate.Set(Java.Util.CalendarField.Month, month - 1);
            thedate.Set(Java.Util.CalendarField.Year, yr);

            return thedate.TimeInMillis;
        }
    }
}
