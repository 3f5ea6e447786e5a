/*
 * Stores the first item picked in the student list, and its ID and name, in page-level members.
 */
using CytaRex.Services.Common;
using System;
using System.Linq;
using Xamarin.Forms;

namespace CytaRex.Views.Academic.Doctor
{
    public partial class DoctorMainPageView : ContentPage
    {
        private async void StudentList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                student = e.CurrentSelection.FirstOrDefault() as CytaRex.Models.Academic.Student.SectionStudent;
                // An empty selection or an item that is not a SectionStudent leaves student null
                // and throws here, so ExceptionHandler gets the exception and StudentID and
                // StudentName keep their earlier values.
                StudentID = (e.CurrentSelection.FirstOrDefault() as CytaRex.Models.Academic.Student.SectionStudent).STUDENT_ID;
                StudentName = (e.CurrentSelection.FirstOrDefault() as CytaRex.Models.Academic.Student.SectionStudent).STUDENT_NAME;
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }
    }
}
