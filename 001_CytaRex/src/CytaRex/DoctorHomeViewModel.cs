using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using PELDADOR.Helpers;
using PELDADOR.Models;
using Microsoft.AppCenter.Crashes;
using CytaRex.Helpers;
using CytaRex.Models;
using CytaRex.Services.Employee;
using CytaRex.ViewModels;
using Xamarin.Forms;

namespace CytaRex {
	public class DoctorHomeViewModel : BaseViewModel {

		public List<UnReadcount> unread { get; set; }
		public event FireAlert fireAlert;
		public event ShowNotificationIndicator showNotificationIndicator;
		public delegate void ShowNotificationIndicator (int unReadMsgs);

		List<SectionStudent> _students;
		public List<SectionStudent> students {
			get { return _students; }
			set { SetProperty (ref _students, value); }
		}

		bool _IsScheduleLoading;
		public bool IsScheduleLoading {
			get { return _IsScheduleLoading; }
			set { SetProperty (ref _IsScheduleLoading, value); }
		}

		List<News> _News;
		public List<News> News {
			get { return _News; }
			set { SetProperty (ref _News, value); }
		}

		List<Schedule> _TodaySchedule;
		public List<Schedule> TodaySchedule {
			get { return _TodaySchedule; }
			set { SetProperty (ref _TodaySchedule, value); }
		}

		public DoctorHomeViewModel ()
		{
		}

		string _inboxCounter;
		public string inboxCounter {
			get { return _inboxCounter; }
			set { SetProperty (ref _inboxCounter, value); }
		}

		ObservableCollection<CytaRex.Models.Academic.Student.SectionStudent> _Stu;
		public ObservableCollection<CytaRex.Models.Academic.Student.SectionStudent> Stu {
			get { return _Stu; }
			set { SetProperty (ref _Stu, value); }
		}

		public DoctorInfo doctorInfo {
			get { return new DoctorInfo { DOCTOR_ID = DoctorServicesHelper.sharedHelper ().docID, DOCTOR_NAME = DoctorServicesHelper.sharedHelper ().docName }; }
		}

		public ImageSource userImage {
			get { return Application.Current.Resources.TryGetValue ("UserImage", out object image) ? (ImageSource)image : null; }
		}

		public async Task getDoctorIboxCounter ()
		{
			string response = await EmployeeServ.sharedHelper ().GetInboxCounter ();
			string counterVal = Regex.Match (response ?? "", @"\d+").Value;
			if (counterVal != "0")
				inboxCounter = counterVal;
		}

		/// <summary>
		/// Assumes the service returns at least one entry; an empty list throws on index 0 inside
		/// this async void, which nothing catches.
		/// </summary>
		public async void getUnReadCount ()
		{
			unread = await UserHelper.sharedHelper ().GetUnReadcount ("count");
			showNotificationIndicator (unread [0].UnReadCount);
		}

		#region Messages

		public delegate void sendDoctorMessageDelegate (Schedule schedulee);
		public  event sendDoctorMessageDelegate sendDoctorMessageEvent;
		public void sendMessageTappedAtIndex (int index)
		{
			// index is a position in TodaySchedule as sorted by start time, so the caller's list
			// must use the same order.
			sendDoctorMessageEvent (TodaySchedule [index]);
		}

		#endregion
		#region News

		/// <summary>
		/// Caches the first result: once _News is set, even to an empty list after a failed fetch,
		/// later calls return it without refetching.
		/// </summary>
		public async Task<List<News>> GetNews ()
		{
			try {
				if (_News != null)
					return _News;

				_News = new List<News> ();
				var rssFeed = await new PublicServicesHelper ().GetNews ();

				var count = 0;

				if (rssFeed != null) {
					// Only the first channel is read, and at most three items are kept.
					foreach (var item in rssFeed.channels [0].items) {
						_News.Add (new News ());
						_News [count].title = item.title;
						_News [count].description = item.description;
						// count is advanced here so the next item lands in the next slot; with a
						// break at 3 the list holds 0 to 3 entries.
						_News [count++].image = item.imageLink;
						if (count == 3)
							break;
					}
				}
				return _News;

			} catch (Exception ex) {
				Crashes.TrackError (ex);

				IsLoading = false;

			}
			return _News;
		}
		#endregion
		#region Students
		public delegate void studentsDataChangedDelegate (bool isEmpty);
		public event studentsDataChangedDelegate studentsDataChangedEvent;
		public async void getStudentsForSchedule (Schedule schedule)
		{
			IsLoading = true;
			RootObject students = await EmployeeServiceHelper.sharedHelper ().getSectionStudents (schedule.CRN, schedule.TERM);
			bool isEmpty;

			// A null list reports not empty and leaves the previous students in place.
			if (students.SectionStudents == null)
				isEmpty = false;
			else if (students.SectionStudents.Count == 1) {
				// A single row carrying MSG is the service's way of saying there are no students,
				// so it is reported as empty and not shown.
				if (!String.IsNullOrEmpty (students.SectionStudents [0].MSG)) {
					isEmpty = true;
				} else {
					isEmpty = false;
					this.students = students.SectionStudents;
				}
			} else {
				isEmpty = false;
				this.students = students.SectionStudents;
			}

			IsLoading = false;
			studentsDataChangedEvent (isEmpty);
		}
		#endregion
		#region Schedule
		public delegate void FireAlert (string title, string alert);
		public async Task<List<Schedule>> GetTodaySchedule ()
		{
			try {
				IsScheduleLoading = true;

				// Returns the cached schedule without clearing IsScheduleLoading, so a second call
				// leaves the flag as true.
				if (TodaySchedule != null)
					return TodaySchedule;


				DateTime date = DateTime.Now.ToLocalTime ();
				DayOfWeek day = date.DayOfWeek;

				List<Schedule> scheduleItems = null;
				List<DoctorSchedule> items = await EmployeeServiceHelper.sharedHelper ().GetDoctorSchedule ();
				if (items != null) {
					// Cast only succeeds if every DoctorSchedule is a Schedule; otherwise it
					// throws and the catch reports a network error.
					scheduleItems = items.Cast<Schedule> ().ToList ();
				}


                List<Schedule> todayItems = new List<Schedule>();
                // A null service result returns null with IsScheduleLoading still true.
                if (scheduleItems == null)
                    return null;

				if (day == DayOfWeek.Friday) {
					foreach (Schedule item in scheduleItems) {
						// A day column holding a single space means the class does not meet that
						// day; any other value, including empty, counts as meeting.
						if (item.FRIDAY != " ")
							todayItems.Add (item);
					}
				}
				if (day == DayOfWeek.Saturday) {
					foreach (Schedule item in scheduleItems) {
						if (item.SATURDAY != " ")
							todayItems.Add (item);
					}
				}

				if (day == DayOfWeek.Sunday) {
					foreach (Schedule item in scheduleItems) {
						if (item.SUNDAY != " ")
							todayItems.Add (item);
					}
				}

				if (day == DayOfWeek.Monday) {
					foreach (Schedule item in scheduleItems) {
						if (item.MONDAY != " ")
							todayItems.Add (item);
					}
				}
				if (day == DayOfWeek.Tuesday) {
					foreach (Schedule item in scheduleItems) {
						if (item.TUESDAY != " ")
							todayItems.Add (item);
					}
				}
				if (day == DayOfWeek.Wednesday) {
					foreach (Schedule item in scheduleItems) {
						if (item.WEDNESDAY != " ")
							todayItems.Add (item);
					}
				}

				if (day == DayOfWeek.Thursday) {
					foreach (Schedule item in scheduleItems) {
						if (item.THURSDAY != " ")
							todayItems.Add (item);
					}
				}


				TodaySchedule = todayItems;
				// Sorted by STARTTIME as stored, so string times order by text, not by clock
				// value.
				TodaySchedule = TodaySchedule.OrderBy (subject => subject.STARTTIME).ToList ();

				IsScheduleLoading = false;

				// Returns the unsorted list, while TodaySchedule holds the sorted copy used by
				// sendMessageTappedAtIndex.
				return todayItems;

			} catch (Exception ex) {
				Crashes.TrackError (ex);

				IsScheduleLoading = false;
				IsLoading = false;
				fireAlert ("", Localization.Messages.NetworkError);

			}
			return null;
		}
		#endregion
	}
}
