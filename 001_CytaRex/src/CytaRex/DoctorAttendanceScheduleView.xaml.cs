/*
 * Shows a doctor's attendance schedule from its view model and opens the student list for a tapped
 * section. The list's items source is bound only after the view model signals that its data is
 * filled.
 */
using CytaRex.Localization;
using CytaRex.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex
{
    public partial class DoctorAttendanceScheduleView : ContentPage
    {
        DoctorsAttendanceScheduleViewModel viewModel;

        public DoctorAttendanceScheduleView()
        {
            InitializeComponent();

            viewModel = new DoctorsAttendanceScheduleViewModel();
            BindingContext = viewModel;
            Title = Messages1.AttendanceDoctors;

            viewModel.ShowResponseAlert += response => {
                DisplayAlert(Messages.Error, response, Messages1.Yes);
            };

            // Binds AttSchedule to the view model's AttendanceSchedule property by name only once
            // the data exists; the list has no items source before this fires.
            viewModel.DataIsFilled += () => {
                AttSchedule.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "AttendanceSchedule");
            };

        }

        void OnSelection(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
                return;

            // Tapped items must be AttendanceSections, otherwise the cast throws; a null item was
            // already filtered out above.
            var listItem = (PELDADOR.Models.Attendance.Doctors.AttendanceSections)e.Item;
            // The last argument joins the course and section, so course "X" and section "2" give
            // "X - 2".
            Navigation.PushAsync(new DoctorAttendanceStudentsView(listItem.TERM_CODE,
                                 listItem.ITEM_CODE,
                                 listItem.SESSION_SEQUENCE,
                                 listItem.COURSE + " - " + listItem.SECTION
                                 ));

        }

    }
}
