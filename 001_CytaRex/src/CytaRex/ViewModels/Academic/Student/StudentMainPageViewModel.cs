using CytaRex.Models.Academic.Student;
using CytaRex.Models.Common;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Academic.Student
{
    class StudentMainPageViewModel : BaseViewModel
    {
        #region -- Private Bindable fields
        private string _inboxCounter;
        private List<Schedule> _TodaySchedule;
        private StudentInfoModel _stidentInfo;
        private ObservableCollection<UnReadcount> _unread;
        #endregion
        public StudentMainPageViewModel()
        {

        }
        public string inboxCounter
        {
            get { return _inboxCounter; }
            set { _inboxCounter = value; OnPropertyChanged(nameof(inboxCounter)); }
        }

        public List<Schedule> TodaySchedule
        {
            get { return _TodaySchedule; }
            set { _TodaySchedule = value; OnPropertyChanged(nameof(TodaySchedule)); }
        }

        public StudentInfoModel studentInfo
        {
            get { return _stidentInfo; }
            set { _stidentInfo = value; OnPropertyChanged(nameof(studentInfo)); }
        }
        public ImageSource userImage
        {
            get { return (ImageSource)Application.Current.Resources["UserImage"]; }
            set { OnPropertyChanged(nameof(userImage)); }
        }
        public ObservableCollection<UnReadcount> unread { get { return _unread; } set { _unread = value; OnPropertyChanged(nameof(unread)); } }

        #region -- Methods
        /// <summary>
        /// Fetches the full schedule, keeps the entries that meet today and sorts them by start
        /// time. It also sets studentInfo from the same response.
        /// </summary>
        public async Task<List<Schedule>> GetTodaySchedule()
        {
            try
            {
                // The day of the week comes from the device clock in local time.
                DateTime now = DateTime.Now.ToLocalTime();
                DayOfWeek day = now.DayOfWeek;

                List<Schedule> scheduleItems = null;
                List<StudentInfoModel> sInfo = null;
                var apiResult = await StudentServ.sharedHelper().GetStudentSchedule();

                if (apiResult != null)
                {
                    var scheduleObjects = apiResult.StudentSchedule;
                    sInfo = apiResult.StudentInfo;
                    scheduleItems = scheduleObjects.Cast<Schedule>().ToList();
                }

                List<Schedule> todayList = new List<Schedule>();
                // A null API result returns null without changing TodaySchedule or studentInfo.
                if (scheduleItems == null)
                {
                    return null;
                }
                else if (day == DayOfWeek.Friday)
                {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        Schedule S = scheduleItems[i];
                        // An entry meets on a day when that day's field is anything other than a
                        // single space. An empty string or null still counts as meeting.
                        if (S.FRIDAY != " ") { todayList.Add(S); }
                    }
                }
                else if (day == DayOfWeek.Saturday)
                {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        Schedule S = scheduleItems[i];
                        if (S.SATURDAY != " ") { todayList.Add(S); }
                    }
                }
                else if (day == DayOfWeek.Sunday)
                {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        Schedule S = scheduleItems[i];
                        if (S.SUNDAY != " ") { todayList.Add(S); }
                    }
                }
                else if (day == DayOfWeek.Monday)
                {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        Schedule S = scheduleItems[i];
                        if (S.MONDAY != " ") { todayList.Add(S); }
                    }
                }
                else if (day == DayOfWeek.Tuesday)
                {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        Schedule S = scheduleItems[i];
                        if (S.TUESDAY != " ") { todayList.Add(S); }
                    }
                }
                else if (day == DayOfWeek.Wednesday)
                {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        Schedule S = scheduleItems[i];
                        if (S.WEDNESDAY != " ") { todayList.Add(S); }
                    }
                }
                else if (day == DayOfWeek.Thursday)
                {
                    for (int i = 0; i < scheduleItems.Count; i++)
                    {
                        Schedule S = scheduleItems[i];
                        if (S.THURSDAY != " ") { todayList.Add(S); }
                    }
                }
                // STARTTIME is compared as its own type. If it is a string, the order is lexical,
                // so "9:00" sorts after "10:00".
                TodaySchedule = todayList.OrderBy(Subject => Subject.STARTTIME).ToList();
                // This takes the first StudentInfo element with no check, so an empty or null list
                // throws and the exception handler returns null.
                studentInfo = sInfo[0];
                userImage = null;
                // The server signals "no schedule" with a placeholder row whose MSG holds this
                // Arabic text. The bound list is set to null, but the unfiltered list is still
                // returned.
                if (TodaySchedule.Count > 0 && Equals(TodaySchedule[0].MSG, "لا يوجد جدول حالياً"))
                    TodaySchedule = null;
                return todayList;

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }

        }
        public async Task getStudentIboxCounter()
        {
            try
            {
                var response = await EmployeeServ.sharedHelper().GetInboxCounter();

                // Keeps only the first run of digits in the response text. A count of "0" leaves
                // the previous counter in place, and so does a response with no digits (an empty
                // match).
                string counterVal = Regex.Match(response, @"\d+").Value;
                if (counterVal != "0")
                {
                    inboxCounter = counterVal;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        public async Task<ObservableCollection<UnReadcount>> getUnReadCount()
        {
            try
            {
                var response = await UserServices.sharedHelper().GetUnReadcount("count");
                unread = response;
                return response;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
        #endregion
    }
}
