/*
 * Supports a GPA calculator screen. The constructor starts three independent loads without
 * awaiting them: the current term, the student's GPA, and the schedule. The schedule is then
 * reduced to one entry per CRN. CalculatGpa sends the user's inputs to the service and keeps the
 * returned text in GpaCal. LoadScheduleItems and CalculatGpa share the same IsLoading flag.
 */
using CytaRex.Models.Academic.Student;
using CytaRex.Models.Common;
using CytaRex.Services.Academic.Student;
using CytaRex.Services.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace CytaRex.ViewModels.Academic.Student
{
    internal class GpaCalculatorViewModel : BaseViewModel
    {
        /// <summary>
        /// Filled by GetCurrentTerm; stays null until that call completes or if it fails.
        /// </summary>
        public ChecktermsModel currentterm { get; set; }
        public ChecktermsModel currentGpa { get; set; }
        public string currenttermText { get; set; }
        /// <summary>
        /// Holds the last result from CalculatGpa; it is null after a failed call.
        /// </summary>
        public string GpaCal { get; set; }
        ObservableCollection<StudentSchedule> _studentScheduleclear { get; set; }

        public ObservableCollection<StudentSchedule> studentScheduleclear
        {
            get => _studentScheduleclear;
            set
            {
                _studentScheduleclear = value;
                OnPropertyChanged(nameof(studentScheduleclear));
            }
        }

        /// <summary>
        /// None of the three calls is awaited, so they overlap. Each one catches its own errors,
        /// and the GPA string from GetStudentInfo is discarded here.
        /// </summary>
        public GpaCalculatorViewModel()
        {
            try
            {
                GetCurrentTerm();
                GetStudentInfo();
                LoadScheduleItems();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public async Task<string> GetCurrentTerm()
        {
            try
            {
                currentterm = await StudentServ.sharedHelper().Chkterms();
                // A null term from the service gives null text instead of throwing.
                currenttermText = currentterm?.TERMTEXT;
                return currenttermText;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the GPA text, or null when the service returns no data or throws.
        /// </summary>
        public async Task<string> GetStudentInfo()
        {
            try
            {
                StudentInfoModel data = await StudentServ.sharedHelper().GetStudentInfo();

                if (data == null)
                {
                    return null;
                }
                else
                {
                    return data.GPA;

                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }

        public async Task LoadScheduleItems()
        {

            try
            {
                // Shared with CalculatGpa, so whichever of the two finishes first clears the flag
                // for both.
                IsLoading = true;
                RootStudentSchedule data = await StudentServ.sharedHelper().GetStudentSchedule();
                if (data != null)
                {

                    // A null StudentSchedule list makes this constructor throw, which goes to the
                    // catch and clears IsLoading.
                    ObservableCollection<StudentSchedule> studentSchedule = new ObservableCollection<StudentSchedule>(data.StudentSchedule);
                    // The empty collection is published first and then filled, so each Add below
                    // raises its own collection change.
                    studentScheduleclear = new ObservableCollection<StudentSchedule>();

                    foreach (StudentSchedule item in studentSchedule)
                    {

                        // Keeps only the first entry for each CRN, so CRNs 101, 101, 202 become
                        // 101, 202. The Any scan runs once per item.
                        if (!(studentScheduleclear.Any(x => x.CRN == item.CRN)))
                        {
                            studentScheduleclear.Add(item);
                        }
                    }
                }
                IsLoading = false;
            }
            catch (Exception ex)
            {
                IsLoading = false;
                ExceptionHandler.ExcCatch(ex);
            }
        }

        public async Task<string> CalculatGpa(List<CalculateGpaModel.CalculateGPAInputModel> calculateGpaInput)
        {
            try
            {
                IsLoading = true;
                // The result is stored in GpaCal and also returned.
                GpaCal = await StudentServ.sharedHelper().GetGPACalculationSTRING(calculateGpaInput);
                // Skipped when the call throws; the catch resets IsLoading instead.
                IsLoading = false;
                return GpaCal;
            }
            catch (Exception ex)
            {
                IsLoading = false;
                ExceptionHandler.ExcCatch(ex);
                return null;
            }
        }
    }
}
