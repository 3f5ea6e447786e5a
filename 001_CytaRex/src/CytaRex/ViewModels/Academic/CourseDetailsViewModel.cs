/*
 * Backs a course-details page for one Schedule. The Schedule-taking constructor copies the
 * schedule's fields into bindable properties and starts a background count of the section's
 * students. The SendMsg command branches on the user type. A doctor gets an action sheet to
 * message the whole section or to pick one student from a popup list. Any other user goes straight
 * to the message page addressed to the course's doctor. The popup's Done command navigates with
 * the chosen student's id and name in the query, and Cancel closes the popup; these steps share
 * the schedule field and Schedulevm.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization.Academic;
using CytaRex.Models.Common;
using CytaRex.Services.Academic.Doctor;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Common;
using CytaRex.Views.Academic;
using PELDADOR.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MySelectedItem = CytaRex.Models.Academic.Student.SectionStudent;

namespace CytaRex.ViewModels.Academic
{
    public class CourseDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Set only by the Schedule-taking constructor, and read by every send path and student
        /// fetch, so with the parameterless constructor it stays null.
        /// </summary>
        Schedule schedule;
        Schedule selectedSchedule { get; set; }
        /// <summary>
        /// Created in GetStudentNumber and created again in DoctorSend; Send fetches the section's
        /// students through whatever instance is stored here at that moment.
        /// </summary>
        ViewModels.Common.ScheduleViewModel Schedulevm;
        /// <summary>
        /// Filled by SendClicked from MySelectedItem and cleared by CancelClicked; these values
        /// become the Student_Name and Student_Id query parameters of the message route.
        /// </summary>
        string StuName;
        string StuId;

        ObservableCollection<CytaRex.Models.Academic.Student.SectionStudent> _stu;
        /// <summary>
        /// Holds the fetched section students. GetStudentNumber nulls it after counting, and Send
        /// and DoctorSend fill it again before the popup list shows it.
        /// </summary>
        public ObservableCollection<CytaRex.Models.Academic.Student.SectionStudent> Stu
        {
            get => _stu; set => SetProperty(ref _stu, value);
        }

        ObservableCollection<CytaRex.Models.Academic.Student.SectionStudent> _studentSection;
        public ObservableCollection<CytaRex.Models.Academic.Student.SectionStudent> studentSection
        {
            get => _studentSection; set => SetProperty(ref _studentSection, value);
        }
        List<Schedule> _TodaySchedule;
        public List<Schedule> TodaySchedule
        {
            get => _TodaySchedule;
            set
            {
                _TodaySchedule = value;
                OnPropertyChanged("TodaySchedule");
            }
        }
        public string userName
        {
            get
            {

                return (string)Application.Current.Properties["UserName"];
            }
        }

        public string collageName
        {
            get
            {
                // An exception from the property lookup or the string cast goes to
                // ExceptionHandler, and the binding receives null.
                try
                {
                    return (string)Application.Current.Properties["CollageName"];
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);

                    return null;
                }
               
            }
        }

        public ImageSource userImage
        {
            get
            {

                // Read from the application resources on every get, so it shows whatever image was
                // last stored under that key.
                return (ImageSource)Xamarin.Forms.Application.Current.Resources["UserImage"];

            }
            // The setter discards the value and only raises a change, so the bound image is read
            // again from the application resources.
            set
            {
                OnPropertyChanged("userImage");
            }
        }
        string _courseInfo;
        public string courseInfo
        {
            get => _courseInfo;
            set
            {
                _courseInfo = value;
                OnPropertyChanged("courseInfo");
            }
        }
        string _credithours;
        public string credithours
        {
            get => _credithours;
            set
            {
                _credithours = value;
                OnPropertyChanged("credithours");
            }
        }
        string _title;
        public string title
        {
            get => _title;
            set
            {
                _title = value;
                OnPropertyChanged("title");
            }
        }
        string _doctorName;
        public string doctorName
        {
            get => _doctorName;
            set
            {
                _doctorName = value;
                OnPropertyChanged("doctorName");
                // An empty or null name falls back to the service's docName; the fallback raises
                // a second change notification.
                if (doctorName == null || doctorName == "")
                {
                    _doctorName = DoctorServ.sharedHelper().docName;
                    OnPropertyChanged("doctorName");
                }

            }
        }
        string _CRN;
        public string CRN
        {
            get => _CRN; set
            {
                _CRN = value;
                OnPropertyChanged("CRN");
            }
        }
        string _time;
        public string time
        {
            get => _time; set
            {
                _time = value;
                OnPropertyChanged("time");
            }
        }
        string _section;
        public string section
        {
            get => _section; set
            {
                _section = value;
                OnPropertyChanged("section");
            }
        }

        string _numstusection;
        public string numstusection
        {
            get => _numstusection; set
            {
                _numstusection = value;
                OnPropertyChanged("numstusection");
            }
        }

        string _Doctor_ID;
        public string DOCTOR_ID
        {
            get => _Doctor_ID; set
            {
                _Doctor_ID = value;
                OnPropertyChanged("DOCTOR_ID");
            }
        }
        string _TERM;
        public string TERM
        {
            get => _TERM; set
            {
                _TERM = value;
                OnPropertyChanged("TERM");
            }
        }
        List<CytaRex.Models.Academic.Student.SectionStudent> _studentselect;
        /// <summary>
        /// Has no change notification, so bindings do not see a reassigned list.
        /// </summary>
        public List<CytaRex.Models.Academic.Student.SectionStudent> Studentselect
        {
            get => _studentselect;
            set { _studentselect = value; }
        }
        /// <summary>
        /// Each read builds a new Command around Send. The catch here covers only creating the
        /// Command; Send catches its own failures.
        /// </summary>
        public ICommand SendMsg
        {
            get
            {
                try
                {
                    return new Command(() =>
                    {
                        Send();
                    });
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);

                    return null;
                }
            }
        }


        /// <summary>
        /// Wraps CancelClicked, which hides the student popup and forgets the chosen student.
        /// </summary>
        public ICommand Cancel
        {
            get
            {
                try
                {
                    return new Command(() =>
                    {
                        CancelClicked();
                    });
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);

                    return null;
                }

            }
        }
        /// <summary>
        /// Wraps SendClicked, the confirm action of the student popup.
        /// </summary>
        public ICommand Done
        {
            get
            {
                try
                {
                    return new Command(() =>
                    {
                        SendClicked();
                    });
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);

                    return null;
                }

            }
        }
        private MySelectedItem _myselecteditem;
        /// <summary>
        /// Bound to the popup list selection. It raises no change notification and is read only
        /// when Done runs SendClicked.
        /// </summary>
        public MySelectedItem MySelectedItem
        {
            get { return _myselecteditem; }
            set
            {
                if (_myselecteditem != value)
                {
                    _myselecteditem = value;
                }
            }
        }

        private bool _StudentListPopup;
        /// <summary>
        /// Shows or hides the student picker popup. A change notification is raised only when the
        /// value actually changes.
        /// </summary>
        public bool StudentListPopup
        {
            get
            {
                return _StudentListPopup;
            }
            set
            {
                if (_StudentListPopup != value)
                {
                    _StudentListPopup = value;
                    OnPropertyChanged("StudentListPopup");
                }
            }
        }
        /// <summary>
        /// Starts true. DoctorSend sets it false when the student fetch returns null, and nothing
        /// here sets it back to true.
        /// </summary>
        private bool _btnsView=true;
        public bool btnsView
        {
            get
            {
                return _btnsView;
            }
            set
            {
                if (_btnsView != value)
                {
                    _btnsView = value;
                    OnPropertyChanged("btnsView");
                }
            }
        }
        /// <summary>
        /// GetStudentNumber is async void and is not awaited. It runs until its first await and
        /// then returns, and toViewModel fills the fields synchronously. numstusection is set
        /// later, when the fetch completes.
        /// </summary>
        public CourseDetailsViewModel(Schedule Schedule)
        {
            try
            {
                schedule = Schedule;
                GetStudentNumber();
                toViewModel();


            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        /// <summary>
        /// Leaves schedule and Schedulevm null.
        /// </summary>
        public CourseDetailsViewModel()
        {
        }



        /// <summary>
        /// Messages the one student picked in the popup. If nothing is selected, it shows an alert
        /// and leaves the popup open. Otherwise it navigates with Doctor_ID from DoctorServ, CRN
        /// and Term from the properties, and the student's id and name. The popup closes only after
        /// navigation returns.
        /// </summary>
        async void SendClicked()
        {
            try
            {
                 StuName = MySelectedItem?.STUDENT_NAME;
                StuId = MySelectedItem?.STUDENT_ID;
                SendMessageViewModel object_Msg = new SendMessageViewModel(schedule);
                if (StuName == null)
                {
                    await XamarinApplication.Current.MainPage.DisplayAlert(" ", "  الرجاء اختيار طالب  ", "OK");

                }
                else
                {

                    await Shell.Current.GoToAsync($"Common/DoctorSendMsgView?Doctor_ID="
                    + DoctorServ.sharedHelper().docID + "&CRN=" + CRN
                    + "&Term=" + TERM + "&Student_ID=" + StuId
                    + "&Student_Name=" + StuName);
                    StudentListPopup = false;
                }

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        /// <summary>
        /// Clears the remembered student and hides the popup. MySelectedItem itself keeps its
        /// value.
        /// </summary>
        async void CancelClicked()
        {
            try
            {
                StuId = null;
                StuName = null;
                StudentListPopup = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }


        }

        /// <summary>
        /// For a doctor, it first checks through the Schedulevm made by GetStudentNumber that the
        /// section returns students, and only then offers the choice in DoctorSend. Every other
        /// user type goes to StudentSend.
        /// </summary>
        async void Send()
        {
            try
            {
                if (UserServices.sharedHelper().userType == (int)UserType.Doctor)
                {
                    Stu = await Schedulevm.getStudentsForSchedule(schedule, true);
                    if (Stu != null)
                    {
                        DoctorSend();
                    }
                    else
                    {
                        await XamarinApplication.Current.MainPage.DisplayAlert(" ", " لا يوجد طلاب بالشعبة ", "OK");

                    }
                }
                else
                {
                    StudentSend();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Asks the doctor on an action sheet whether to message all students or one. The
        /// all-students choice navigates with no student in the query. The one-student choice
        /// fetches the students again into Stu and opens the popup, hiding its buttons when the
        /// list is null. Any other result, such as the cancel button, matches neither label and
        /// nothing happens.
        /// </summary>
        public async void DoctorSend()
        {
            try
            {

                StudentListPopup = false;
                String allStudnets = LocalSchedule.LBLAllStu;
                String specificStudnet = LocalSchedule.LBLOneStu;
                string action = await XamarinApplication.Current.MainPage.
                DisplayActionSheet(LocalSchedule.LBLSendMsg, Localization.Messages.Cancel, null, allStudnets, specificStudnet);
                if (action == allStudnets)
                {
                    
                   await Shell.Current.GoToAsync($"Common/DoctorSendMsgView?Doctor_ID="
                    + DoctorServ.sharedHelper().docID + "&CRN=" + CRN
                    + "&Term=" + TERM);
                  

                }
                else if (action == specificStudnet)
                {
                    Schedulevm = new ViewModels.Common.ScheduleViewModel();
                    Stu = await Schedulevm.getStudentsForSchedule(schedule, true);
                    if (Stu == null )
                    {
                        btnsView = false;
                    }
                    StudentListPopup = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        /// <summary>
        /// Uses DOCTOR_ID copied from the schedule, not DoctorServ, so the message page is
        /// addressed to the course's doctor.
        /// </summary>
        public async void StudentSend()
        {
            try
            {
               

                await Shell.Current.GoToAsync($"Common/DoctorSendMsgView?Doctor_ID="
                    + DOCTOR_ID + "&CRN=" + CRN
                    + "&Term=" + TERM);
                





            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }

        /// <summary>
        /// Counts the section's students into numstusection; for example, a list of 32 entries
        /// gives the string "32", and a null list leaves the property unset. Stu is then nulled, so
        /// this count fetch leaves no list behind.
        /// </summary>
        public async void GetStudentNumber()
        {
            try
            {
                Schedulevm = new ViewModels.Common.ScheduleViewModel();
                Stu = await Schedulevm.getStudentsForSchedule(schedule, true);
                if (Stu != null)
                {
                    numstusection = Stu.Count.ToString();
                }
                Stu = null;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Copies the schedule's fields one by one into the bound properties, and doctorName passes
        /// through its fallback setter. It is marked async but contains no await, so it finishes
        /// before returning.
        /// </summary>
        public async void toViewModel()
        {
            try
            {
                courseInfo = schedule.COURSE;
                doctorName = schedule.DOCTOR_NAME;
                CRN = schedule.CRN;
                time = schedule.TIME;
                section = schedule.SECTION;
                DOCTOR_ID = schedule.DOCTOR_ID;
                TERM = schedule.TERM;
                title = schedule.TITLE;
                credithours = schedule.CREDITHOURS;


            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }

        }
    }
}
