/*
 * Shell navigation fills termCode, itemCode, sessionSequence and sub from the "TCode", "ICode",
 * "SSequence" and "sub" query parameters. OnAppearing reads them to set the header and build a
 * fresh view model, which it binds to the page. The CollectionView selection is copied into the
 * view model's selectedStudentList. The present, absent and late labels stay visible only while at
 * least one student is selected. Tapping a label sends that status for the selection and then
 * empties the list, while the select-all button applies a chosen status to every student.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Helpers;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic.Doctor;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Doctor
{
    [QueryProperty(nameof(termCode), "TCode")]
    [QueryProperty(nameof(itemCode), "ICode")]
    [QueryProperty(nameof(sessionSequence), "SSequence")]
    [QueryProperty(nameof(sub), "sub")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoctorAttendanceStudentsView : BaseView
    {
        /// <summary>
        /// Stays null until OnAppearing runs, so every handler below depends on the page having
        /// appeared first; a null here ends up in the catch blocks.
        /// </summary>
        DoctorAttendanceStudentViewModel DoctorAttendanceStudentViewModel;

        private string _termCode;
        public string termCode
        {
            get { return _termCode; }
            set
            {
                _termCode = value;
            }
        }
        private string _itemCode;
        public string itemCode
        {
            get { return _itemCode; }
            set
            {
                _itemCode = value;
            }
        }
        /// <summary>
        /// Shell converts the "SSequence" query text to this float before the view model receives
        /// it.
        /// </summary>
        private float _sessionSequence;
        public float sessionSequence
        {
            get { return _sessionSequence; }
            set
            {
                _sessionSequence = value;
            }
        }
        private string _sub;
        /// <summary>
        /// Header text only; it is not passed to the view model.
        /// </summary>
        public string sub { get => _sub; set => _sub = value; }

        public DoctorAttendanceStudentsView()
        {
            try
            {
                Analytics.TrackEvent("DoctorAttendanceStudentsView-View");
                InitializeComponent();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// A new view model is built on every appearance, so state from an earlier visit, including
        /// selectedStudentList, is dropped when the user returns to this page.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();

                headerName.Text = _sub;

                DoctorAttendanceStudentViewModel = new DoctorAttendanceStudentViewModel(termCode, itemCode, sessionSequence);
                BindingContext = DoctorAttendanceStudentViewModel;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private void CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // An empty selection hides all three status labels, so no status can be sent with
                // nothing selected.
                if (e.CurrentSelection.Count == 0)
                {
                    presentLabel.IsVisible = false;
                    absentLabel.IsVisible = false;
                    lateLabel.IsVisible = false;

                    return;
                }

                IReadOnlyList<Object> list = e.CurrentSelection;

                // selectedStudentList is rebuilt from the current selection on each change, so a
                // deselected student is removed from it and no student appears twice.
                DoctorAttendanceStudentViewModel.selectedStudentList.Clear();
                foreach (var item in list)
                    DoctorAttendanceStudentViewModel.selectedStudentList.Add(item);

                presentLabel.IsVisible = true;
                absentLabel.IsVisible = true;
                lateLabel.IsVisible = true;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// The status codes are "PR" for present, "AB" for absent and "LA" for late; the absent and
        /// late handlers below follow the same pattern.
        /// </summary>
        private async void present_Tapped(object sender, EventArgs e)
        {
            try
            {
                await DoctorAttendanceStudentViewModel.sendStudentStatus("PR");
                // Runs only after sendStudentStatus completes without throwing; if it throws, the
                // catch skips this line and the selection list is kept.
                DoctorAttendanceStudentViewModel.selectedStudentList.Clear();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private async void absent_Tapped(object sender, EventArgs e)
        {
            try
            {
                await DoctorAttendanceStudentViewModel.sendStudentStatus("AB");
                DoctorAttendanceStudentViewModel.selectedStudentList.Clear();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private async void late_Tapped(object sender, EventArgs e)
        {
            try
            {
                await DoctorAttendanceStudentViewModel.sendStudentStatus("LA");
                DoctorAttendanceStudentViewModel.selectedStudentList.Clear();
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// The sheet's buttons read "present", "absent" and "late" in Arabic and map to "PR", "AB"
        /// and "LA".
        /// </summary>
        private async void selectAllBTN_Clicked(object sender, EventArgs e)
        {
            try
            {
                var action = await DisplayActionSheet("تغيير حالة جميع الطلاب", "إلغاء", null, "حاضر", "غائب", "متأخر");
                // Choosing the cancel button, or dismissing the sheet, matches no branch, so
                // nothing is sent. Unlike the per-student handlers, selectedStudentList is not
                // cleared here.
                if (action == "حاضر")
                {
                    await DoctorAttendanceStudentViewModel.sendAllStudentStatus("PR");
                }
                else if (action == "غائب")
                {
                    await DoctorAttendanceStudentViewModel.sendAllStudentStatus("AB");
                }
                else if (action == "متأخر")
                {
                    await DoctorAttendanceStudentViewModel.sendAllStudentStatus("LA");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
