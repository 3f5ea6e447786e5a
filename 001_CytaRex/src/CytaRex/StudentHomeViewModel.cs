using CytaRex.ViewModels;
using PELDADOR.Helpers;
using PELDADOR.Models;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CytaRex
{
    /// <summary>
    /// View model for the student home screen; each loader stores its result in a bindable property
    /// or backing field and reports failures to Crashes rather than throwing.
    /// </summary>
    public class StudentHomeViewModel : BaseViewModel
    {

        List<News> _News;
        List<PELDADOR.Models.Schedule> _TodaySchedule;
        string _GPA;
        bool _IsScheduleLoading;

        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;

        public delegate void ShowNotificationIndicator(int unReadMsgs);
        public event ShowNotificationIndicator showNotificationIndicator;

        public List<CytaRex.Models.UnReadcount> unread { get; set; }

        public bool IsScheduleLoading
        {
            get
            {
                return _IsScheduleLoading;
            }

            set
            {
                SetProperty(ref _IsScheduleLoading, value);
            }
        }

        public List<News> News
        {
            get
            {
                return _News;
            }

            set
            {
                SetProperty(ref _News, value);
            }
        }

        public List<PELDADOR.Models.Schedule> TodaySchedule
        {
            get
            {
                return _TodaySchedule;
            }

            set
            {
                SetProperty(ref _TodaySchedule, value);
            }
        }

        public string GPA
        {
            get
            {
                return _GPA;
            }

            set
            {
                SetProperty(ref _GPA, value);
            }
        }

        public StudentHomeViewModel()
        {

        }
            
        /// <summary>
        /// async void, so callers cannot await it and an exception here escapes the caller; it
        /// assumes the result has at least one entry and that a handler is attached to
        /// showNotificationIndicator.
        /// </summary>
        public async void getUnReadCount()
        {
            unread = await UserHelper.sharedHelper().GetUnReadcount("count");
            showNotificationIndicator(unread[0].UnReadCount);
        }

        /// <summary>
        /// Keeps at most the first three feed items; on failure or a null feed it returns whatever
        /// was collected so far, possibly an empty list.
        /// </summary>
        public async Task<List<News>> GetNews()
        {
            try { 
            // Assigns the backing field directly, so no property-changed notification is raised
            // for News.
            _News = new List<News>();
            Rss RSSFeedJson = await new PublicServicesHelper().GetNews();
            int i = 0;
            if (RSSFeedJson != null)
            {
                // Only the first channel is read; a feed with no channels throws and lands in the
                // catch below.
                foreach (var post in RSSFeedJson.channels[0].items)
                {
                        _News.Add(new News());
                    
                    _News[i].title = post.title;
                   
                    _News[i].description = post.description;
                    _News[i].image = post.imageLink;
                    
                    
                   i++;
                        // Cap of three: with five items in the feed, i reaches 3 after the third
                        // and the loop stops.
                        if (i == 3)
                            break;

                }

                    return _News;
                }

            }
            catch (Exception e) {
                Crashes.TrackError(e);
                IsLoading = false;
            }

            return _News;

        }

        /// <summary>
        /// Returns the previous GPA value when the call throws, since the field is left unchanged.
        /// </summary>
        public async Task<string> GetGPA()
        {
            try { 
            _GPA = await StudentServicesHelper.sharedHelper().GetGPA();
            return _GPA;
            }
            catch (Exception e) {
                Crashes.TrackError(e);
                IsLoading = false;
            }
            return _GPA;
        }

        public delegate void sendDoctorMessageDelegate(PELDADOR.Models.Schedule schedulee);
        public event sendDoctorMessageDelegate sendDoctorMessageEvent;
        /// <summary>
        /// Raises sendDoctorMessageEvent unchecked, so a handler must be attached and index must be
        /// within TodaySchedule.
        /// </summary>
        public void sendMessageTappedAtIndex(int index)
        {
            sendDoctorMessageEvent(TodaySchedule[index]);
        }



        /// <summary>
        /// Returns null both when no schedule comes back and on an exception; in both cases
        /// IsScheduleLoading stays true because it is only reset on the success path.
        /// </summary>
        public async Task<List<Schedule>> GetTodaySchedule()
        {
            try { 
            IsScheduleLoading = true;
            // The weekday decides which day column is tested for each subject.
            var date = DateTime.Now.ToLocalTime();
            DayOfWeek day = date.DayOfWeek;
            List<Schedule> scheduleItems = null;

            var schedule = await StudentServicesHelper.sharedHelper().GetStudentSchedule();



            if (schedule != null)
            {
                    scheduleItems = schedule.Cast<Schedule>().ToList();
            }

                List<Schedule> sub = new List<Schedule>();

            // An early return here leaves TodaySchedule holding its previous value.
            if (scheduleItems == null)
                return null;

            if (day == DayOfWeek.Friday)
            {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        var subject = scheduleItems[i];

                        // A single space marks a subject that has no class on that day; an empty
                        // string or null does not match and is kept.
                        if (subject.FRIDAY != " ")
                    
                            sub.Add(subject);
                    }


            }
            else if (day == DayOfWeek.Saturday)
            {

                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        var subject = scheduleItems[i];
                        if (subject.SATURDAY != " ")
                        {
                            sub.Add(subject);

                        }

                    }
            }
            else if (day == DayOfWeek.Sunday)
            {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        var subject = scheduleItems[i];
                        if (subject.SUNDAY != " ")
                        {
                            sub.Add(subject);

                        }
                    }
             }
            else if (day == DayOfWeek.Monday)
            {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        var subject = scheduleItems[i];
                        if (subject.MONDAY != " ")
                        {
                            sub.Add(subject);

                        }
                    }

            }
            else if (day == DayOfWeek.Tuesday)
            {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        var subject = scheduleItems[i];
                        if (subject.TUESDAY != " ")
                        {
                            sub.Add(subject);

                        }

                    }
            }
            else if (day == DayOfWeek.Wednesday)
            {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        var subject = scheduleItems[i];
                        if (subject.WEDNESDAY != " ")
                        {
                            sub.Add(subject);

                        }

                    }

            }
            else if (day == DayOfWeek.Thursday)
            {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        var subject = scheduleItems[i];
                        if (subject.THURSDAY != " ")
                        {
                            sub.Add(subject);

                        }

                    }

            }

            TodaySchedule = sub;

            // Sorting replaces the list, so bindings see two updates; the returned sub stays in
            // its unsorted order.
            TodaySchedule = TodaySchedule.OrderBy(subject => subject.STARTTIME).ToList();


            IsScheduleLoading = false;

            return sub;
            }
            catch (Exception e) {
                Crashes.TrackError(e);
                IsLoading = false;
            }
            return null;
        }

        /// <summary>
        /// Fills in DOCTOR_NAME from the user lookup, using an empty name when no "userName" key is
        /// present; returns null on any failure.
        /// </summary>
        async Task<PELDADOR.Models.Schedule> getDoctorName(PELDADOR.Models.Schedule sch) 
        {
            try
            {

                var type = await UserHelper.sharedHelper().GetUserType(sch.DOCTOR_ID);



                if (type.ContainsKey("userName"))
                {
                    sch.DOCTOR_NAME = type["userName"];
                }
                else {
                    sch.DOCTOR_NAME = "";
                }

                return sch;
            }
            catch (Exception e) {
                Crashes.TrackError(e);
                return null;
            }





        }
    }
}
