/*
 * Lists a student's attendance schedule and opens the per-course attendance page for a chosen
 * entry. The list's ItemsSource is bound only when the view model raises DataIsFilled. A course
 * opens either from a button inside a row or by selecting the row, and both paths pass the term
 * code and item code on.
 */
using PELDADOR.Models;
using Microsoft.AppCenter.Analytics;
using CytaRex.Localization;
using CytaRex.Localization.Academic.Student;
using CytaRex.ViewModels;
using System;
using Xamarin.Forms;

namespace CytaRex
{
    public partial class StudentAttendanceScheduleView : ContentPage
    {

        StudentAttendanceScheduleViewModel viewModel;

        public StudentAttendanceScheduleView()
        {
            InitializeComponent();

            viewModel = new StudentAttendanceScheduleViewModel();
            BindingContext = viewModel;
            Title = LocalStudentAttendanceScheduleView.LBLAttendReprt;
            viewModel.ShowResponseAlert += ((response) =>
            {
                DisplayAlert(Localization.Messages.Error, response, "OK");
            });

            viewModel.DataIsFilled += (() =>
            {
                // The binding path resolves against the view model, so the list reads its
                // AttendanceSchedule.Items.
                AttSchedule.SetBinding(ListView.ItemsSourceProperty, "AttendanceSchedule.Items");
            });


           
        }

        void ViewBTN_Clicked(object sender, EventArgs e)
        {
            // This relies on the row layout holding labels named termCodeLB and itemCodeLB beside
            // the button, which FindByName reaches through the button's parent.
            var TermLabel = (Label)(((Button)sender).Parent).FindByName("termCodeLB");
            var ItemCodeLabel = (Label)(((Button)sender).Parent).FindByName("itemCodeLB");
            Navigation.PushAsync(new StudentCourseAttendanceView(TermLabel.Text, ItemCodeLabel.Text));
        }

        void OnSelection(object sender, SelectedItemChangedEventArgs e)
        {
            // A selection event with a null item is ignored.
            if (e.SelectedItem == null)
            {
                return;
            }
            StudentAttendanceScheduleItem item =  (StudentAttendanceScheduleItem)e.SelectedItem;
            Navigation.PushAsync(new StudentCourseAttendanceView(item.TERM_CODE, item.ITEM_CODE));
        }
    }
}
