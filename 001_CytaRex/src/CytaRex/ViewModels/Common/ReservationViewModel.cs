/*
 * Drives a cascading booking form: choosing a department loads its doctors, choosing a doctor
 * loads that doctor's open dates, and choosing a date loads the allowed patients, the queue type
 * and then either slot times or walk-in times. Each picker's index setter clears the choices below
 * it, stores the chosen ids in the *_picker properties and starts the next load. Loaders call
 * UserServices, raise change notifications through the bound properties, toggle
 * LoadingFrameVisable and pass exceptions to ExceptionHandler. ReservationCommand checks the
 * department, doctor, date, time and patient in that order, asks for confirmation, books through
 * the slot or walk-in service according to _queueType, shows the result code's message and
 * navigates to Clinics.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization.Common;
using CytaRex.Localization;
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Common
{
    internal class ReservationViewModel : BaseViewModel
    {
        #region Variables

        #endregion

        #region getters and setters
        /// <summary>
        /// Departments for the first picker, filled by getClinicDeptList; the selectedIndex setter
        /// reads the Key of the entry at the chosen position.
        /// </summary>
        private List<CDepartment> _GetCDepartment;
        public List<CDepartment> GetCDepartment
        {
            get { return _GetCDepartment; }
            set
            {
                _GetCDepartment = value;
                OnPropertyChanged("GetCDepartment");
            }
        }

        /// <summary>
        /// Its setter raises no change notification, unlike the lists around it, so a view bound to
        /// it does not see a replaced list.
        /// </summary>
        private List<CDepartment> _GetCDepartmentt;
        public List<CDepartment> GetCDepartmentt
        {
            get { return _GetCDepartmentt; }
            set
            {
                _GetCDepartmentt = value;
            }
        }
        /// <summary>
        /// Doctors of the chosen department, replaced by getClinicDoctorsList; the selectedIndex1
        /// setter reads ServiceProviderID, ServiceProviderName and ServiceName from the chosen
        /// entry.
        /// </summary>
        private List<CDoctors> _GetCDoctors;
        public List<CDoctors> GetCDoctors
        {
            get { return _GetCDoctors; }
            set
            {
                _GetCDoctors = value;
                OnPropertyChanged("GetCDoctors");
            }
        }
        /// <summary>
        /// Patients returned for the chosen doctor and date; DateHandler checks this list for null
        /// before it offers any time picker.
        /// </summary>
        private List<AllowedPatient> _GetPatient;
        public List<AllowedPatient> GetPatient
        {
            get { return _GetPatient; }
            set
            {
                _GetPatient = value;
                OnPropertyChanged("GetPatient");
            }
        }
        /// <summary>
        /// Dates offered by the date picker, built by getDoctorSchedule from two months of
        /// schedule. It is an ObservableCollection, so the placeholder inserted after assignment
        /// still reaches the view.
        /// </summary>
        private ObservableCollection<CAvailableDates> _GetDoctorScheduleF;
        public ObservableCollection<CAvailableDates> GetDoctorScheduleF
        {
            get { return _GetDoctorScheduleF; }
            set
            {
                _GetDoctorScheduleF = value;
                OnPropertyChanged("GetDoctorScheduleF");
            }
        }
        /// <summary>
        /// Walk-in windows used when the queue type is 4; the selectedIndex3 setter reads QueuID
        /// and FromTO from the chosen entry.
        /// </summary>
        private List<Walkin> _GetWalkinAvailability;
        public List<Walkin> GetWalkinAvailability
        {
            get { return _GetWalkinAvailability; }
            set
            {
                _GetWalkinAvailability = value;
                OnPropertyChanged("GetWalkinAvailability");
            }
        }
        /// <summary>
        /// Slot times used when the queue type is 1, already filtered by getSlot; the
        /// selectedIndex5 setter reads QueuID, No and From from the chosen entry.
        /// </summary>
        private List<SlotTime> _GetSlotAvailability;
        public List<SlotTime> GetSlotAvailability
        {
            get { return _GetSlotAvailability; }
            set
            {
                _GetSlotAvailability = value;
                OnPropertyChanged("GetSlotAvailability");
            }
        }
        /// <summary>
        /// Queue type of the chosen doctor and date as parsed by getQueueType. A value of 1 leads
        /// to slot booking, 4 to walk-in booking and 2 to an in-development alert. Any other value,
        /// including the 0 left by a failed call, leads to an error alert.
        /// </summary>
        public int _queueType { get; private set; }
        /// <summary>
        /// Last responses from the two booking services; ReseveBtn reads the Result of _resevWalkin
        /// after ResevWalkin returns.
        /// </summary>
        public WalkinReservation _resevWalkin { get; set; }
        public SlotReservation _resevSlot { get; set; }
        /// <summary>
        /// Bound to the loading overlay. Each loader sets it to true before its service call and
        /// back to false both after the call and in its catch block.
        /// </summary>
        private bool _LoadingFrameVisable;
        public bool LoadingFrameVisable
        {
            get { return _LoadingFrameVisable; }
            set
            {
                _LoadingFrameVisable = value;
                OnPropertyChanged("LoadingFrameVisable");
            }
        }
        /// <summary>
        /// Label above the time pickers. DateHandler also reads it as the sign that a time picker
        /// from an earlier date is still shown.
        /// </summary>
        private bool _TimePickerLBLVisible;
        public bool TimePickerLBLVisible
        {
            get { return _TimePickerLBLVisible; }
            set
            {
                _TimePickerLBLVisible = value;
                OnPropertyChanged("TimePickerLBLVisible");
            }
        }
        private bool _WalkinTimeVisible;
        public bool WalkinTimeVisible
        {
            get { return _WalkinTimeVisible; }
            set
            {
                _WalkinTimeVisible = value;
                OnPropertyChanged("WalkinTimeVisible");
            }
        }

        private bool _slotTimeVisible;
        public bool slotTimeVisible
        {
            get { return _slotTimeVisible; }
            set
            {
                _slotTimeVisible = value;
                OnPropertyChanged("slotTimeVisible");
            }
        }


        /// <summary>
        /// This flag and the picker flags below reveal a picker once its data has arrived:
        /// DoctorPicker after the doctors call, ReservationDatePicker when the date list holds more
        /// than its placeholder, and PatientPicker together with either time picker.
        /// </summary>
        private bool _DoctorPicker;
        public bool DoctorPicker
        {
            get { return _DoctorPicker; }
            set
            {
                _DoctorPicker = value;
                OnPropertyChanged("DoctorPicker");
            }
        }
        private bool _ReservationDatePicker;
        public bool ReservationDatePicker
        {
            get { return _ReservationDatePicker; }
            set
            {
                _ReservationDatePicker = value;
                OnPropertyChanged("ReservationDatePicker");
            }
        }
        private bool _PatientPicker;
        public bool PatientPicker
        {
            get { return _PatientPicker; }
            set
            {
                _PatientPicker = value;
                OnPropertyChanged("PatientPicker");
            }
        }
        private bool _ReservationWTimePicker;
        public bool ReservationWTimePicker
        {
            get { return _ReservationWTimePicker; }
            set
            {
                _ReservationWTimePicker = value;
                OnPropertyChanged("ReservationWTimePicker");
            }
        }
        private bool _ReservationSlTimePicker;
        public bool ReservationSlTimePicker
        {
            get { return _ReservationSlTimePicker; }
            set
            {
                _ReservationSlTimePicker = value;
                OnPropertyChanged("ReservationSlTimePicker");
            }
        }
        /// <summary>
        /// Choices made so far, written by the selection setters and clearpickers. ReseveBtn treats
        /// 0 or -1 as unset for the department and doctor ids and an empty Date_picker as no date.
        /// </summary>
        public int DeptID_picker { get; private set; }
        public int DocId_picker { get; private set; }
        public string Date_picker { get; private set; }
        public int QueuID_picker { get; private set; }
        public int PatientID_picker { get; private set; }
        /// <summary>
        /// Taken from SlotTime.No and sent only with slot bookings; walk-in selection leaves it at
        /// 0.
        /// </summary>
        public int Slot_Number { get; private set; }
        /// <summary>
        /// Copies the position of the chosen walk-in or slot time; ReseveBtn treats 0 or -1 as no
        /// time chosen.
        /// </summary>
        public int selectedTimeIndex { get; set; }
        public string PatientName { get; set; }
        /// <summary>
        /// These three strings fill the confirmation text that ReseveBtn shows before booking.
        /// </summary>
        public string BookedTime { get; set; }
        public string DoctorName { get; set; }
        public string ServiceName { get; set; }

        /// <summary>
        /// Department picker position. Only positive values select an entry; 0 and -1 are stored
        /// and do nothing more. For example, index 2 sets DeptID_picker to GetCDepartment[2].Key,
        /// resets the doctor choice and loads that department's doctors.
        /// </summary>
        private int _selectedIndex;
        public int selectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                try
                {
                    _selectedIndex = value;
                    if (selectedIndex > 0)
                    {
                        DeptID_picker = GetCDepartment[selectedIndex].Key;
                        // Assigning through the property rather than the field runs the
                        // selectedIndex1 setter, which also clears the date, queue, slot and time
                        // chosen under the previous department.
                        selectedIndex1 = -1;
                        DocId_picker = 0;
                        OnPropertyChanged("selectedIndex1");
                        // A Key of 0 or below starts no load, and the previous doctor list stays
                        // in GetCDoctors.
                        if (DeptID_picker > 0)
                        {
                            getClinicDoctorsList(DeptID_picker);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Reached when indexing fails, for example on a null list or an index past its
                    // end; hiding the overlay keeps it from staying on screen.
                    LoadingFrameVisable = false;
                    ExceptionHandler.ExcCatch(ex);
                }
            }
        }
        /// <summary>
        /// Doctor picker position. The clearing below runs for every assigned value, so assigning
        /// -1, as selectedIndex and clearpickers do, is how the date and time choices get reset.
        /// </summary>
        private int _selectedIndex1;
        public int selectedIndex1
        {
            get { return _selectedIndex1; }
            set
            {
                try
                {
                    _selectedIndex1 = value;
                    // Any doctor change clears the date and time chosen before it.
                    selectedIndex2 = -1;
                    Date_picker = "";
                    QueuID_picker = 0;
                    Slot_Number = 0;
                    selectedTimeIndex = 0;
                    OnPropertyChanged("selectedIndex2");
                    if (selectedIndex1 > 0)
                    {
                        // A positive position copies the doctor's id, name and service name; the
                        // names are used only in the confirmation text.
                        DocId_picker = GetCDoctors[selectedIndex1].ServiceProviderID;
                        DoctorName = GetCDoctors[selectedIndex1].ServiceProviderName;
                        ServiceName = GetCDoctors[selectedIndex1].ServiceName;
                        if (DocId_picker > 0)
                        {

                            // Only the current month is requested here; getDoctorSchedule fetches
                            // the following month itself.
                            var month = DateTime.Now.Month;
                            var year = DateTime.Now.Year;
                            getDoctorSchedule(DocId_picker, month, year, DeptID_picker);

                        }
                    }
                }
                catch (Exception ex)
                {
                    LoadingFrameVisable = false;
                    ExceptionHandler.ExcCatch(ex);
                }
            }
        }
        /// <summary>
        /// Date picker position. Index 0 holds the placeholder that getDoctorSchedule inserts, so
        /// only positive values act: they read theDay from GetDoctorScheduleF and hand over to
        /// DateHandler, which loads patients, queue type and times for that date.
        /// </summary>
        private int _selectedIndex2;
        public int selectedIndex2
        {
            get { return _selectedIndex2; }
            set
            {

                try
                {
                    _selectedIndex2 = value;
                    if (selectedIndex2 > 0)
                    {
                        // The date and queue are cleared, and the time pickers reset, before the
                        // new date is read. This way, if indexing throws, no time from the
                        // previous date stays selected.
                        Date_picker = "";
                        QueuID_picker = 0;
                        selectedIndex3 = -1;
                        selectedIndex5 = -1;
                        Slot_Number = 0;
                        selectedTimeIndex = 0;
                        Date_picker = GetDoctorScheduleF[selectedIndex2].theDay;
                        DateHandler();

                    }
                }
                catch (Exception ex)
                {
                    LoadingFrameVisable = false;
                    ExceptionHandler.ExcCatch(ex);
                }
            }
        }

        /// <summary>
        /// Walk-in time picker position. A positive value clears the queue and slot first, so a
        /// failed read or another queue type leaves no time selected. Only queue type 4 copies
        /// QueuID, the position and FromTO.
        /// </summary>
        private int _selectedIndex3;
        public int selectedIndex3
        {
            get { return _selectedIndex3; }
            set
            {
                try
                {
                    _selectedIndex3 = value;
                    if (selectedIndex3 > 0)
                    {
                        QueuID_picker = 0;
                        Slot_Number = 0;
                        if (_queueType == 2)
                        {
                            // DisplayAlert is not awaited in a property setter, so the setter
                            // returns while the alert is still open.
                            Application.Current.MainPage.DisplayAlert("Alert", "This service is still under development.", "Ok");
                        }
                        else if (_queueType == 4)
                        {
                            QueuID_picker = GetWalkinAvailability[selectedIndex3].QueuID;
                            selectedTimeIndex = selectedIndex3;
                            BookedTime = GetWalkinAvailability[selectedIndex3].FromTO;
                        }
                        else
                        {
                            Application.Current.MainPage.DisplayAlert("Error", LocalPatientReservation.LBLErrorNoClinic, Localization.Messages.Accept);
                        }

                    }
                }
                catch (Exception ex)
                {
                    LoadingFrameVisable = false;
                    ExceptionHandler.ExcCatch(ex);
                }
            }
        }
        /// <summary>
        /// The chosen patient object, bound directly to the patient picker. ReseveBtn reads
        /// PatientID and FullName from it and treats null or a PatientID of 0 as no patient. The
        /// setter raises no change notification.
        /// </summary>
        private AllowedPatient _selectedIndex4;
        public AllowedPatient selectedIndex4
        {
            get { return _selectedIndex4; }
            set
            {
                if (_selectedIndex4 != value)
                {
                    _selectedIndex4 = value;
                }
            }
        }
        /// <summary>
        /// Slot time picker position, handled like selectedIndex3 but only for queue type 1. It
        /// also copies SlotTime.No into Slot_Number, which ResevSlot sends with the booking.
        /// </summary>
        private int _selectedIndex5;
        public int selectedIndex5
        {
            get { return _selectedIndex5; }
            set
            {
                try
                {
                    _selectedIndex5 = value;
                    if (selectedIndex5 > 0)
                    {
                        QueuID_picker = 0;
                        Slot_Number = 0;
                        if (_queueType == 1)
                        {
                            QueuID_picker = GetSlotAvailability[selectedIndex5].QueuID;
                            Slot_Number = GetSlotAvailability[selectedIndex5].No;
                            selectedTimeIndex = selectedIndex5;
                            BookedTime = GetSlotAvailability[selectedIndex5].From;
                        }
                        else
                        {
                            Application.Current.MainPage.DisplayAlert("Error", LocalPatientReservation.LBLErrorNoClinic, Localization.Messages.Accept);
                        }

                    }
                }
                catch (Exception ex)
                {
                    LoadingFrameVisable = false;
                    ExceptionHandler.ExcCatch(ex);
                }
            }
        }
        /// <summary>
        /// Bound to the reserve button; the constructor sets it to run ReseveBtn.
        /// </summary>
        public ICommand ReservationCommand { get; set; }
        /// <summary>
        /// Bounds of the bookable window, written once in the constructor as yyyy-MM-dd strings.
        /// Because that form sorts in date order, getDoctorSchedule can test the range with string
        /// CompareTo.
        /// </summary>
        private string currentDate;
        private string OnlySevenDays;
        #endregion

        #region Constructor
        /// <summary>
        /// Indexes start at -1 through the fields, so no setter logic runs and nothing counts as
        /// selected. The window runs from tomorrow to seven days from today, both included. A view
        /// model built on the 10th gets currentDate for the 11th and OnlySevenDays for the 17th,
        /// which is seven bookable days. The window is fixed at construction.
        /// </summary>
        public ReservationViewModel()
        {
            this._selectedIndex = -1;
            this._selectedIndex1 = -1;
            this._selectedIndex2 = -1;
            this._selectedIndex3 = -1;
            this._selectedIndex5 = -1;
            DateTime tomorrow = DateTime.Today;
            tomorrow = tomorrow.AddDays(1);
            // The invariant culture keeps these strings in Gregorian dates with Western digits
            // whatever the device culture is, so they compare with the service's theDay strings.
            currentDate = tomorrow.ToString("yyyy-MM-dd",CultureInfo.InvariantCulture);
            tomorrow = DateTime.Today;
            tomorrow = tomorrow.AddDays(7);
            OnlySevenDays = tomorrow.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            try
            {
                // getClinicDeptList is async void and returns at its first await, so exceptions
                // from the service call are caught inside it and not by the catch below.
                getClinicDeptList();
                ReservationCommand = new Command(ReseveBtn);

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }


        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the departments for the first picker. The empty list is assigned first so the
        /// picker is cleared while the call runs.
        /// </summary>
        public async void getClinicDeptList()
        {
            LoadingFrameVisable = true;
            try
            {
                GetCDepartment = new List<CDepartment>();
                GetCDepartment = await UserServices.sharedHelper().GetClinicDept(true);
            }
            catch (Exception ex)
            {
                LoadingFrameVisable = false;
                ExceptionHandler.ExcCatch(ex);

            }
            LoadingFrameVisable = false;
        }
        /// <summary>
        /// Loads a department's doctors and shows the doctor picker once they arrive. If the call
        /// throws, DoctorPicker keeps its earlier value.
        /// </summary>
        public async void getClinicDoctorsList(int _deptID)
        {
            LoadingFrameVisable = true;
            try
            {
                GetCDoctors = new List<CDoctors>();
                GetCDoctors = await UserServices.sharedHelper().GetClinicDoctors(_deptID, true);
                DoctorPicker = true;
            }
            catch (Exception ex)
            {
                LoadingFrameVisable = false;
                ExceptionHandler.ExcCatch(ex);

            }
            LoadingFrameVisable = false;
        }
        /// <summary>
        /// Returns a Task, but DateHandler starts it without awaiting. Until the response arrives,
        /// GetPatient holds the empty list that is assigned before the service call.
        /// </summary>
        public async Task getPatientList(int _drID, string _inDate)
        {
            try
            {
                LoadingFrameVisable = true;
                GetPatient = new List<AllowedPatient>();
                GetPatient = await UserServices.sharedHelper().GetAllowedPatient(_drID, _inDate, true);
            }
            catch (Exception ex)
            {
                LoadingFrameVisable = false;
                ExceptionHandler.ExcCatch(ex);

            }
            LoadingFrameVisable = false;
        }

        /// <summary>
        /// Fetches the doctor's schedule for the given month and the month after it, then keeps
        /// only open days (Status true) inside the window from currentDate to OnlySevenDays. The
        /// second month is needed because the seven-day window can cross a month end. Every day of
        /// the next month falls on or after tomorrow, so only the upper bound is applied to it.
        /// </summary>
        public async void getDoctorSchedule(int drID, int month, int year, int deptID)
        {
            LoadingFrameVisable = true;
            try
            {
                GetDoctorScheduleF = new ObservableCollection<CAvailableDates>();
                int nextMonth;
                int nextyear;
                ObservableCollection<CAvailableDates> theNextMonth = new ObservableCollection<CAvailableDates>();

                List<CAvailableDates> GetDoctorSchedule = await UserServices.sharedHelper().GetDoctorSch(drID, month, year, deptID);
                // December rolls over: month 12 of year Y gives month 1 of Y+1; any other month
                // gives month + 1 in the same year.
                if (month == 12)
                {
                    nextMonth = 1;
                    nextyear = year + 1;
                }
                else
                {
                    nextMonth = month + 1;
                    nextyear = year;
                }

                List<CAvailableDates> GetNextDoctorSchedule = await UserServices.sharedHelper().GetDoctorSch(drID, nextMonth, nextyear, deptID);
                // Both bounds are inclusive. With a window of the 11th to the 17th, a day on the
                // 17th passes the negated greater-than test, and a day on the 18th fails it.
                ObservableCollection<CAvailableDates> dateForTheMonth = new ObservableCollection<CAvailableDates>
                    (GetDoctorSchedule.Where(x => x.Status == true && x.theDay.CompareTo(currentDate) >= 0 && !(x.theDay.CompareTo(OnlySevenDays) > 0)));
                // When more than seven dates qualify, only this month's list is used and no
                // placeholder is inserted at index 0.
                if (dateForTheMonth.Count <= 7)
                {
                    theNextMonth = new ObservableCollection<CAvailableDates>(GetNextDoctorSchedule.Where(x => x.Status == true && !(x.theDay.CompareTo(OnlySevenDays) > 0)));
                    // Union joins the two months into one list, ordered with this month's days
                    // first.
                    GetDoctorScheduleF = new ObservableCollection<CAvailableDates>(dateForTheMonth.Union(theNextMonth).ToList());
                    // The placeholder sits at index 0, the position that the date setter ignores
                    // because it acts only on indexes above 0.
                    CAvailableDates safforList = new CAvailableDates();
                    safforList.theDay = " اختر التاريخ :";
                    safforList.Status = true;
                    GetDoctorScheduleF.Insert(0, safforList);
                    // A count of 1 means only the placeholder is left, so no open day falls in the
                    // window; the date picker is hidden after the alert.
                    if (GetDoctorScheduleF.Count == 1)
                    {
                        await Application.Current.MainPage.DisplayAlert("تنبيه", "لا يوجد مواعيد", "موافق");
                        ReservationDatePicker = false;
                    }
                    else
                    {
                        ReservationDatePicker = true;
                    }
                }
                else
                {
                    GetDoctorScheduleF = new ObservableCollection<CAvailableDates>(dateForTheMonth.ToList());
                }

            }
            catch (Exception ex)
            {
                LoadingFrameVisable = false;
                ExceptionHandler.ExcCatch(ex);

            }
            LoadingFrameVisable = false;
        }
        /// <summary>
        /// Asks the service for the queue type as a string and parses it as a short. Setting 0
        /// first means a failed call or an unparsable reply leaves 0, which DateHandler and
        /// ReseveBtn send to their error alerts.
        /// </summary>
        public async Task getQueueType(int drID, int deptID, string inDate)
        {
            LoadingFrameVisable = true;
            try
            {
                this._queueType = 0;
                this._queueType = short.Parse(await UserServices.sharedHelper().GetQueueType(drID, deptID, inDate, true));
            }
            catch (Exception ex)
            {
                LoadingFrameVisable = false;
                ExceptionHandler.ExcCatch(ex);

            }
            LoadingFrameVisable = false;
        }
        /// <summary>
        /// Loads the walk-in windows for the date and shows the walk-in time and patient pickers.
        /// Unlike getSlot, it applies no filtering.
        /// </summary>
        public async void getWalkin(int drID, string inDate, int deptID)
        {
            LoadingFrameVisable = true;
            try
            {
                GetWalkinAvailability = new List<Walkin>();
                GetWalkinAvailability = await UserServices.sharedHelper().GetWalkinTime(drID, inDate, deptID, true);
                ReservationWTimePicker = true;
                PatientPicker = true;
            }
            catch (Exception ex)
            {
                LoadingFrameVisable = false;
                ExceptionHandler.ExcCatch(ex);

            }
            LoadingFrameVisable = false;
        }
        /// <summary>
        /// Loads the slot times for the date and keeps only entries with Status true, then shows
        /// the slot time and patient pickers.
        /// </summary>
        public async void getSlot(int drID, string inDate, int deptID)
        {
            LoadingFrameVisable = true;
            try
            {
                GetSlotAvailability = new List<SlotTime>();
                List<SlotTime> GetSlotAvailabilityTemp = await UserServices.sharedHelper().GetSlotTime(drID, inDate, deptID, true);
                // The custom format "00:" pads to two digits and appends a literal colon, so 9 h 5
                // min 3 s gives "09:05:03". The past-time filter compares this string with From,
                // so it holds only when From uses the same zero-padded HH:mm:ss form.
                string currentTime = DateTime.Now.Hour.ToString("00:", CultureInfo.InvariantCulture) + DateTime.Now.Minute.ToString("00:", CultureInfo.InvariantCulture) + DateTime.Now.Second.ToString("00", CultureInfo.InvariantCulture);
                // A reply with one entry or none is shown as having no times, and neither picker
                // is turned on.
                if (GetSlotAvailabilityTemp.Count > 1)
                {
                    // The past-time filter applies only when inDate is today's date. A booking
                    // for today never reaches this method, because the date window starts
                    // tomorrow.
                    if (DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) == inDate)
                    {
                        GetSlotAvailability = new List<SlotTime>(GetSlotAvailabilityTemp.Where(x => x.From.CompareTo(currentTime) > 0 && x.Status == true));
                    }
                    else
                    {
                        GetSlotAvailability = new List<SlotTime>(GetSlotAvailabilityTemp.Where(x => x.Status == true));
                    }

                    ReservationSlTimePicker = true;
                    PatientPicker = true;
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("تنبيه", "لا يوجد مواعيد للتاريخ المختار", "موافق");
                }


            }
            catch (Exception ex)
            {
                LoadingFrameVisable = false;
                ExceptionHandler.ExcCatch(ex);

            }
            LoadingFrameVisable = false;
        }
        /// <summary>
        /// Books a walk-in. Setting _resevWalkin to null first means a failed call leaves null,
        /// which ReseveBtn maps to the failed-booking message.
        /// </summary>
        public async Task ResevWalkin(int PaitentID, int QueuID)
        {
            LoadingFrameVisable = true;
            try
            {
                _resevWalkin = null;
                _resevWalkin = await UserServices.sharedHelper().ResevWalkinResponse(PaitentID, QueuID);
            }
            catch (Exception ex)
            {
                LoadingFrameVisable = false;
                ExceptionHandler.ExcCatch(ex);

            }
            LoadingFrameVisable = false;
        }
        /// <summary>
        /// Books a slot and shows the booking-status message for the returned Result. The analytics
        /// event is tracked before the service call, so it counts attempts, including ones that
        /// fail.
        /// </summary>
        public async Task ResevSlot(int PaitentID, int Slot_num, int QueuID)
        {
            LoadingFrameVisable = true;
            try
            {
                _resevSlot = new SlotReservation();
                Analytics.TrackEvent("ReservationView-GetReservation-Action");
                _resevSlot = await UserServices.sharedHelper().ResevSlotResponse(PaitentID, Slot_num, QueuID);
                // Codes 0 to 7 each pick a LocalPatientReservation message, and any other code
                // shows nothing. ReseveBtn repeats this same mapping for walk-ins, so the two
                // switches must change together.
                switch (_resevSlot.Result)
                {
                    case 0:
                        await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLBookedSuccess, Localization.Messages.Accept);
                        break;
                    case 1:
                        await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLBookedBefore, Localization.Messages.Accept);
                        break;
                    case 2:
                        await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLBookedBeforeWith, Localization.Messages.Accept);
                        break;
                    case 3:
                        await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLErrorinQueueNum, Localization.Messages.Accept);
                        break;
                    case 4:
                        await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLClinicFull, Localization.Messages.Accept);
                        break;
                    case 5:
                        await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLErrorFailedBook, Localization.Messages.Accept);
                        break;
                    case 6:
                        await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.CantReserveInSameDay, Localization.Messages.Accept);
                        break;
                    case 7:
                        await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.MaxAllowInWeek, Localization.Messages.Accept);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LoadingFrameVisable = false;
                ExceptionHandler.ExcCatch(ex);

            }
            LoadingFrameVisable = false;
        }
        /// <summary>
        /// Called from the date setter. It hides earlier time pickers, loads patients and the queue
        /// type for DocId_picker and Date_picker, then starts either the slot or the walk-in
        /// loader. The queue type call is awaited because the branch below depends on its result.
        /// </summary>
        public async void DateHandler()
        {
            try
            {
                // Both time pickers are hidden before the new queue type is known, so a slot
                // picker from the previous date does not stay on screen beside a walk-in picker.
                if (TimePickerLBLVisible)
                {
                    TimePickerLBLVisible = false;
                    WalkinTimeVisible = false;
                    slotTimeVisible = false;
                }
                // Not awaited: the patient request runs alongside getQueueType, and the null check
                // below sees whatever GetPatient holds once the queue type has arrived.
                getPatientList(DocId_picker, Date_picker);
                await getQueueType(DocId_picker, DeptID_picker, Date_picker);
                if (GetPatient != null)
                {
                    if (_queueType == 1)
                    {
                        slotTimeVisible = true;
                        TimePickerLBLVisible = true;
                        getSlot(DocId_picker, Date_picker, DeptID_picker);
                    }
                    else if (_queueType == 2)
                    {
                        await Application.Current.MainPage.DisplayAlert("Alert", "This service is still under development.", "Ok");
                    }
                    else if (_queueType == 4)
                    {
                        WalkinTimeVisible = true;
                        TimePickerLBLVisible = true;
                        getWalkin(DocId_picker, Date_picker, DeptID_picker);
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("Error", LocalPatientReservation.LBLErrorNoClinic, Localization.Messages.Accept);
                    }
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Error", LocalPatientReservation.AlertNoAllowedPatient, Localization.Messages.Accept);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        /// <summary>
        /// Resets the cascade from the top down. Assigning -1 through the properties runs the
        /// setters, and the selectedIndex1 setter also clears Slot_Number and selectedTimeIndex.
        /// The chosen patient and the loaded lists are left unchanged.
        /// </summary>
        private void clearpickers()
        {
            try
            {
                selectedIndex = -1;
                DeptID_picker = 0;
                selectedIndex1 = -1;
                DocId_picker = 0;
                selectedIndex2 = -1;
                Date_picker = "";
                QueuID_picker = 0;
                BookedTime = "";
                selectedIndex5 = -1;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }
        /// <summary>
        /// Checks the choices in a fixed order (department, doctor, date, time, patient) and shows
        /// one alert for the first that is missing. Only when all are present does it confirm and
        /// book according to _queueType.
        /// </summary>
        private async void ReseveBtn()
        {
            try
            {
                LoadingFrameVisable = true;
                // Both 0 and -1 count as unset, matching the values that clearpickers and the
                // setters leave behind.
                if (DeptID_picker == 0 || DeptID_picker == -1)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", LocalPatientReservation.AlertNoClinic, Localization.Messages.Accept);
                }
                else
                {
                    if (DocId_picker == 0 || DocId_picker == -1)
                    {
                        await Application.Current.MainPage.DisplayAlert("Error", LocalPatientReservation.AlertNoDoctor, Localization.Messages.Accept);
                    }
                    else
                    {
                        if (Date_picker == "")
                        {
                            await Application.Current.MainPage.DisplayAlert("Error", LocalPatientReservation.AlertNoDate, Localization.Messages.Accept);
                        }
                        else
                        {
                            if (selectedTimeIndex == -1 || selectedTimeIndex == 0)
                            {
                                await Application.Current.MainPage.DisplayAlert("Error", LocalPatientReservation.AlertNoTime, Localization.Messages.Accept);
                            }
                            else
                            {
                                if (selectedIndex4 == null || selectedIndex4.PatientID == 0)
                                {
                                    await Application.Current.MainPage.DisplayAlert("Error", LocalPatientReservation.AlertNoPatient, Localization.Messages.Accept);
                                }
                                else
                                {
                                    WalkinReservation WalkinData = new WalkinReservation();
                                    if (_queueType == 1)
                                    {
                                        // The confirmation text comes from the chosen patient and
                                        // from the fields the selection setters filled. Cancelling
                                        // runs clearpickers, which resets the choices.
                                        var action = await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.Confirmation, "المراجع: " + selectedIndex4.FullName + "\nالعيادة: " + ServiceName + "\nمقدم الخدمة: " + DoctorName + "\nالتاريخ: " + Date_picker + "\nالوقت: " + BookedTime, Localization.Messages.Accept, Localization.Messages.Cancel);
                                        if (action == true)
                                        {
                                            await ResevSlot(selectedIndex4.PatientID, Slot_Number, QueuID_picker);
                                            // Navigation happens after ResevSlot has shown its
                                            // result, whatever the code was.
                                            await Shell.Current.GoToAsync("Clinics");
                                        }
                                        else
                                        {
                                            clearpickers();
                                        }
                                    }
                                    else if (_queueType == 2)
                                    {
                                        await Application.Current.MainPage.DisplayAlert("Alert", "This service is still under development.", Localization.Messages.Accept);
                                    }
                                    else if (_queueType == 4)
                                    {
                                        var action = await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.Confirmation, "المراجع: " + selectedIndex4.FullName + "\nالعيادة: " + ServiceName + "\nمقدم الخدمة: " + DoctorName + "\nالتاريخ: " + Date_picker + "\nالوقت: " + BookedTime, Localization.Messages.Accept, Localization.Messages.Cancel);
                                        if (action == true)
                                        {
                                            // ResevWalkin shows no message itself, so the result
                                            // for walk-ins is reported by the switch below.
                                            await ResevWalkin(selectedIndex4.PatientID, QueuID_picker);
                                            // If the walk-in call failed, _resevWalkin is null.
                                            // In that case the failed-booking message is shown
                                            // and the switch does not throw.
                                            WalkinData = _resevWalkin ?? WalkinData;
                                            switch (_resevWalkin == null ? 5 : WalkinData.Result)
                                            {
                                                case 0:
                                                    await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLBookedSuccess, Localization.Messages.Accept);
                                                    break;
                                                case 1:
                                                    await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLBookedBefore, Localization.Messages.Accept);
                                                    break;
                                                case 2:
                                                    await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLBookedBeforeWith, Localization.Messages.Accept);
                                                    break;
                                                case 3:
                                                    await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLErrorinQueueNum, Localization.Messages.Accept);
                                                    break;
                                                case 4:
                                                    await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLClinicFull, Localization.Messages.Accept);
                                                    break;
                                                case 5:
                                                    await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLErrorFailedBook, Localization.Messages.Accept);
                                                    break;
                                                case 6:
                                                    await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.CantReserveInSameDay, Localization.Messages.Accept);
                                                    break;
                                                case 7:
                                                    await Application.Current.MainPage.DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.MaxAllowInWeek, Localization.Messages.Accept);
                                                    break;
                                                default:
                                                    break;
                                            }
                                            // As with slots, the view moves to Clinics after any
                                            // result message.
                                            await Shell.Current.GoToAsync("Clinics");
                                        }
                                        else
                                        {
                                            clearpickers();
                                        }
                                    }
                                    else
                                    {
                                        // Reached for queue type 0 or any value other than 1, 2 or
                                        // 4.
                                        await Application.Current.MainPage.DisplayAlert(Localization.Messages.Error, Localization.ErrorMessages.GeneralError, Localization.Messages.Accept);
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached after every branch above, including the validation alerts, so the
                // overlay clears once the awaited dialog closes.
                LoadingFrameVisable = false;
            }
            catch (Exception ex)
            {
                LoadingFrameVisable = false;
                ExceptionHandler.ExcCatch(ex);
            }

        }
        #endregion
    }
}
