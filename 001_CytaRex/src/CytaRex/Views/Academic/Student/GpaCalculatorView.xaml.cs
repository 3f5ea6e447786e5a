/*
 * Code-behind for a GPA calculator page. The constructor binds a new view model and starts loading
 * the current term and GPA into labels. When the button is clicked, the page gathers the expected
 * grade of every included course into input models, validating each one along the way. It passes
 * the list to the view model, which computes the GPA shown on the page. An invalid entry, or a
 * selection with every course excluded, shows an alert and no GPA is computed.
 */
using Microsoft.AppCenter.Analytics;
using static CytaRex.Models.Academic.Student.CalculateGpaModel;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic.Student;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Student
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GpaCalculatorView : BaseView
    {
        ViewModels.Academic.Student.GpaCalculatorViewModel gpaCalculatorVM;
        List<CalculateGPAInputModel> calculateGPAInputlist;
        string CtotalGpa { get; set; }
        string totalGpa;
        public string GpaCal { get; private set; }
        string tGpa { get; set; }

        public GpaCalculatorView()
        {
            try
            {
                Analytics.TrackEvent("GpaCalculatorView-View");
                InitializeComponent();
                gpaCalculatorVM = new ViewModels.Academic.Student.GpaCalculatorViewModel();
                this.BindingContext = gpaCalculatorVM;
                // configerData is async void, so the constructor returns before the labels are
                // filled, and any failure is handled inside that method rather than here.
                configerData();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        async void configerData()
        {
            try
            {
                term.Text = await gpaCalculatorVM.GetCurrentTerm();
                currentGPA.Text = await gpaCalculatorVM.GetStudentInfo();
                // CtotalGpa keeps the current GPA text exactly as it was loaded into the label.
                CtotalGpa = currentGPA.Text;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        async void GpaCalculation_clicked(object sender, EventArgs e)
        {
            try
            {
                // The list is rebuilt on every click so that courses from an earlier calculation
                // do not carry over.
                calculateGPAInputlist = new List<CalculateGPAInputModel>();

                foreach (var course in gpaCalculatorVM.studentScheduleclear)
                {
                    if (course.IsCourseIncluded)
                    {
                        // At the first invalid grade the method returns, so any courses already
                        // collected are discarded and no calculation runs.
                        if (await EntryValidation(course.ExpectedGpa))
                        {
                            CalculateGPAInputModel calculateGPAInputModel = new CalculateGPAInputModel
                            {
                                TermCode = course.TERM_CODE,
                                CourseCRN = course.CRN,
                                CourseGrade = course.ExpectedGpa
                            };

                            calculateGPAInputlist.Add(calculateGPAInputModel);
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                // The list stays empty when every course has IsCourseIncluded set to false.
                if (IsEmpty(calculateGPAInputlist))
                {
                    await DisplayAlert(" ", "لايمكن استثناء جميع المواد", "OK");
                    return;
                }

                // A single chained assignment stores the computed result in the label, totalGpa
                // and tGpa.
                totalGpa = GpaCAl.Text = tGpa = await gpaCalculatorVM.CalculatGpa(calculateGPAInputlist);

            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }


        }
        async Task<bool> EntryValidation(string ExpectedGpaEntry)
        {
            try
            {
                double ExpectedGpa = 0;
                // The parsed value is checked against the range from 0 to 100 inclusive, and blank
                // or whitespace-only text is rejected. For example, "85" passes, while "120", "-1"
                // and "  " each show the alert.
                double.TryParse(ExpectedGpaEntry, out ExpectedGpa);
                if (ExpectedGpa < 0 || ExpectedGpa > 100 || string.IsNullOrEmpty(ExpectedGpaEntry) || string.IsNullOrWhiteSpace(ExpectedGpaEntry))
                {
                    await DisplayAlert(" ", "تأكد من صحة البيانات ", "OK");

                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }
        }
        /// <summary>
        /// Returns true for a null list or one with no elements; if an exception is caught, it
        /// returns false instead.
        /// </summary>
        public static bool IsEmpty<T>(List<T> list)
        {
            try
            {
                if (list == null)
                {
                    return true;
                }
                return !list.Any();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }
        }
    }
}
