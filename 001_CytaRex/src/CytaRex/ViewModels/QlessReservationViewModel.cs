/*
 * Drives a clinic booking flow through UserHelper's shared instance: it fetches departments,
 * doctors, allowed patients, a doctor's available dates, the queue type and walk-in or timed-slot
 * availability, and it books a walk-in or a slot. The void loaders store their result in a public
 * property and then raise their own event, from DataIsFilled through DataIsFilled_6, so the view
 * reads the property only after the data arrived. getPatientList, getQueueType and the two
 * bookings return Tasks, and the caller awaits them and then reads the property. Failures are
 * logged to App Center Crashes, clear IsLoading and raise fireAlert with the network error
 * message. Dates are compared as yyyy-MM-dd text in the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Globalization;
using CytaRex.Models;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using CytaRex.Localization;

namespace CytaRex.ViewModels
{
    public class QlessReservationViewModel : BaseViewModel
    {
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;
        public delegate void FillingData();
        public event FillingData DataIsFilled;
        public event FillingData DataIsFilled_2;
        public event FillingData DataIsFilled_3;
        public event FillingData DataIsFilled_4;
        public event FillingData DataIsFilled_5;
        public event FillingData DataIsFilled_6;

        //Properties
        public List<CDepartment> GetCDepartment { get; set; }
        public List<CDoctors> GetCDoctors { get; set; }
        public List<AllowedPatient> GetPatient { get; set; }
        public ObservableCollection<CAvailableDates> GetDoctorScheduleF { get; set; }
        public List<Walkin> GetWalkinAvailability { get; set; }
        public List<Models.Common.SlotTime> GetSlotAvailability { get; set; }

        /// <summary>
        /// Holds the parsed queue type from getQueueType. It stays 0 when that call fails.
        /// </summary>
        public int _queueType { get; private set; }
        /// <summary>
        /// Tomorrow as yyyy-MM-dd, set once in the constructor. It is the earliest date
        /// getDoctorSchedule offers.
        /// </summary>
        string currentDate;
        /// <summary>
        /// Seven days from today in the same format, and the latest date getDoctorSchedule offers.
        /// Both fields keep their construction-day values for the life of the instance.
        /// </summary>
        string OnlySevenDays;

        public WalkinReservation _resevWalkin { get; set; }
        public SlotReservation _resevSlot { get; set; }

        /// <summary>
        /// Starts the department fetch right away. The events and fireAlert are invoked without a
        /// null check, so handlers must be attached before the fetch completes.
        /// </summary>
        public QlessReservationViewModel()
        {
            currentDate = DateTime.Today.AddDays(1).ToString(@"yyyy-MM-dd", CultureInfo.InvariantCulture);
            OnlySevenDays = DateTime.Today.AddDays(7).ToString(@"yyyy-MM-dd", CultureInfo.InvariantCulture);
            getClinicDeptList();
        }

        public async void getClinicDeptList()
        {
            try
            {
                IsLoading = true;
                this.GetCDepartment = new List<CDepartment>();
                this.GetCDepartment = await UserHelper.sharedHelper().GetClinicDept();
                DataIsFilled();
                IsLoading = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }
        public async void getClinicDoctorsList(int _deptID)
        {
            try
            {
                IsLoading = true;
                this.GetCDoctors = new List<CDoctors>();
                this.GetCDoctors = await UserHelper.sharedHelper().GetClinicDoctors(_deptID);
                DataIsFilled_2();
                IsLoading = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }


        /// <summary>
        /// An empty result raises the no-dependents alert instead of DataIsFilled_3. IsLoading is
        /// cleared after either outcome, and after an exception too.
        /// </summary>
        public async Task getPatientList(int _drID, string _inDate)
        {
            IsLoading = true;
            GetPatient = new List<AllowedPatient>();
            try
            {

                GetPatient = await UserHelper.sharedHelper().GetAllowedPatient(_drID, _inDate);
                if (GetPatient.Count > 0)
                {
                    DataIsFilled_3();
                }
                else
                {
                    fireAlert(Messages.Error, LocalPatientReservation.NoDependents);
                }

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                fireAlert("", Messages.NetworkError);
            }
            IsLoading = false;
        }
        /// <summary>
        /// Merges available dates from the requested month and the next one, so the seven-day
        /// window can reach past a month end.
        /// </summary>
        public async void getDoctorSchedule(int drID, int month, int year, int deptID)
        {
            try
            {
                IsLoading = true;
                this.GetDoctorScheduleF = new ObservableCollection<CAvailableDates>();
                int nextMonth, nextYear;
                ObservableCollection<CAvailableDates> temp = new ObservableCollection<CAvailableDates>();
                List<CAvailableDates> GetDoctorSchedule = await UserHelper.sharedHelper().GetDoctorSch(drID, month, year, deptID);

                // Rolls over the year. Month 12 of year Y asks for month 1 of year Y+1, and month
                // 5 asks for month 6 of the same year.
                if (month == 12)
                {
                    nextMonth = 1;
                    nextYear = year + 1;
                }
                else
                {
                    nextMonth = month + 1;
                    nextYear = year;
                }
                List<CAvailableDates> GetDoctorScheduleNextMonth = await UserHelper.sharedHelper().GetDoctorSch(drID, nextMonth, nextYear, deptID);
                // Keeps days with Status true whose theDay text sorts from tomorrow to today plus
                // seven, both ends included. The zero-padded yyyy-MM-dd form makes text order
                // match date order.
                ObservableCollection<CAvailableDates> avilableDatesCurrent = new ObservableCollection<CAvailableDates>(
                    GetDoctorSchedule.Where(x => x.Status == true && (x.theDay.CompareTo(currentDate) >= 0)
                    && x.theDay.CompareTo(OnlySevenDays) <= 0));

                // When seven or fewer dates remain, next month's available days up to the same
                // upper bound are added. Union drops duplicates by the element type's equality.
                if (avilableDatesCurrent.Count <= 7)
                {
                    temp = new ObservableCollection<CAvailableDates>(GetDoctorScheduleNextMonth.Where(x => x.Status == true &&
                     x.theDay.CompareTo(OnlySevenDays) <= 0));

                    this.GetDoctorScheduleF = new ObservableCollection<CAvailableDates>(avilableDatesCurrent.Union(temp).ToList());
                }
                else
                {

                    this.GetDoctorScheduleF = new ObservableCollection<CAvailableDates>(avilableDatesCurrent.ToList());

                }
                DataIsFilled_4();
                IsLoading = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }

        public async Task getQueueType(int drID, int deptID, string inDate)
        {
            try
            {
                IsLoading = true;
                _queueType = 0;
                // Int16.Parse throws on text that is not a number. The catch turns this into the
                // network-error alert, and _queueType is left at 0.
                _queueType = Int16.Parse(await UserHelper.sharedHelper().GetQueueType(drID, deptID, inDate));
                IsLoading = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }

        public async void getWalkin(int drID, string inDate, int deptID)
        {
            try
            {
                IsLoading = true;
                this.GetWalkinAvailability = new List<Walkin>();
                this.GetWalkinAvailability = await UserHelper.sharedHelper().GetWalkinTime(drID, inDate, deptID);
                DataIsFilled_5();
                IsLoading = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }
        public async void getSlot(int drID, string inDate, int deptID)
        {
            try
            {
                IsLoading = true;
                this.GetSlotAvailability = new List<Models.Common.SlotTime>();
                // Builds the current time as HH:mm:ss. Each "00:" format pads to two digits and
                // appends a literal colon, so 9:05:07 becomes "09:05:07".
                String currentTime = DateTime.Now.Hour.ToString("00:", CultureInfo.InvariantCulture) + DateTime.Now.Minute.ToString("00:", CultureInfo.InvariantCulture) + DateTime.Now.Second.ToString("00", CultureInfo.InvariantCulture);
                List<Models.Common.SlotTime> tempslot = await UserHelper.sharedHelper().GetSlotTime(drID, inDate, deptID);

                // Past slots are dropped only when the chosen day is today, by comparing
                // against the current clock time.
                if (DateTime.Today.ToString(@"yyyy-MM-dd", CultureInfo.InvariantCulture) == inDate)
                {
                    // The text comparison keeps only slots whose From sorts after the current
                    // time. This matches time order while From uses the same zero-padded HH:mm:ss
                    // form.
                    this.GetSlotAvailability = new List<Models.Common.SlotTime>(tempslot.Where(x => x.From.CompareTo(currentTime) > 0 && x.Status == true));
                }
                else {
                    // For any other day, every slot with Status true is kept, whatever its time.
                    this.GetSlotAvailability = new List<Models.Common.SlotTime>(tempslot.Where(x =>  x.Status == true));
                }
                DataIsFilled_6();
                IsLoading = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }
        }

        public async Task ResevWalkin(int PaitentID, int QueuID)
        {
            try
            {
                IsLoading = true;

                // Seeds a placeholder with the QueueStatus result. If the request throws, this
                // placeholder stays in _resevWalkin for the caller to read.
                this._resevWalkin = new WalkinReservation { Result = (int)BookResulte.QueueStatus };
                this._resevWalkin = await UserHelper.sharedHelper().ResevWalkinResponse(PaitentID, QueuID);

                IsLoading = false;
            }
            catch (Exception ex)
            {
                IsLoading = false;
                Crashes.TrackError(ex);
                fireAlert("", Messages.NetworkError);
            }
        }

        public async Task ResevSlot(int PaitentID, int Slot_num, int QueuID)
        {
            try
            {
                IsLoading = true;

                // Same placeholder pattern as ResevWalkin: on failure, _resevSlot keeps the
                // QueueStatus result.
                this._resevSlot = new SlotReservation { Result = (int)BookResulte.QueueStatus };
                this._resevSlot = await UserHelper.sharedHelper().ResevSlotResponse(PaitentID, Slot_num, QueuID);

                IsLoading = false;
            }
            catch (Exception ex)
            {
                IsLoading = false;
                Crashes.TrackError(ex);
                fireAlert("", Messages.NetworkError);
            }
        }
      
       
    }
}
