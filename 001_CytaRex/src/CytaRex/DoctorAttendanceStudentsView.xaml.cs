/*
 * Runs the attendance page for one doctor's session: the constructor builds the view model from
 * the term, item and session sequence, binds it, and titles the page with a localized label plus
 * the subject. Tapping a row or the select-all image flips the tick state and image and then
 * reports to the view model. The absent, late and present buttons send a two-letter code to
 * DoStatus and reset both the select-all state and the tap counter. The select-all flag is kept on
 * the view model and the counter on the page, and every handler ends with updatelist so the list
 * shows the changed rows.
 */
using System;
using PELDADOR.Models;
using CytaRex.Interfaces;
using CytaRex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.Models;

namespace CytaRex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DoctorAttendanceStudentsView : ContentPage
    {

        DoctorsAttendanceStudentsViewModel viewModel;

        /// <summary>
        /// Counts students toggled one by one and is passed to chackboxForOne after each tap.
        /// Select-all never changes it; a status button, which unticks the rows, sets it back to 0.
        /// </summary>
        int count = 0;
        public DoctorAttendanceStudentsView(string TERM_CODE, string ITEM_CODE, float SESSION_SEQUENCE, String SUB)
        {
            InitializeComponent();
            viewModel = new DoctorsAttendanceStudentsViewModel(TERM_CODE , ITEM_CODE , SESSION_SEQUENCE);
            BindingContext = viewModel;
            // The title is the localized attendance label, " - " and SUB, and the on-page
            // PageTitle label shows the same text.
            Title = Localization.Messages1.AttendanceDoctors + " - " + SUB;
            PageTitle.Text = Title;
            // Error text raised by the view model is shown in an alert with a single localized
            // button.
            viewModel.ShowResponseAlert += async (response) =>
            {
                await DisplayAlert(Localization.Messages.Error, response, Localization.Messages1.Yes);
            };

            viewModel.DataIsFilled += delegate ()
            {
            };
        }

        /// <summary>
        /// The flag and its image are flipped before chackboxall is called, so the view model gets
        /// the new state; for example, false becomes true, the image becomes chked.png and
        /// chackboxall(true) runs.
        /// </summary>
        private void CheckBox_ForAllStudent(object sender, EventArgs e)
        {
            if (!viewModel.isCheckedall)
            {
                SelectAll.Source = "chked.png";
                viewModel.isCheckedall = true;
            }
            else
            {
                SelectAll.Source = "unchked.png";
                viewModel.isCheckedall = false;            
            }
            
            viewModel.chackboxall(viewModel.isCheckedall);
            updatelist();
        }

        /// <summary>
        /// e.ItemIndex indexes AttendanceStudentsList directly, so the list must be in the same
        /// order as the ListView rows; two ticks followed by one untick pass 1 to chackboxForOne.
        /// </summary>
        private void CheckBox_Students(object sender, ItemTappedEventArgs e)
        {
            if (!viewModel.AttendanceStudentsList[e.ItemIndex].isChecked)
            {
                viewModel.AttendanceStudentsList[e.ItemIndex].img = "chked.png";
                viewModel.AttendanceStudentsList[e.ItemIndex].isChecked = true;
                count++;
            }
            else
            {
                viewModel.AttendanceStudentsList[e.ItemIndex].img = "unchked.png";
                viewModel.AttendanceStudentsList[e.ItemIndex].isChecked = false;
                count--;
            }
            viewModel.chackboxForOne(count);
            updatelist();
        }

        /// <summary>
        /// "AB" is sent to DoStatus, then the counter and select-all are cleared so the next taps
        /// count from zero.
        /// </summary>
        public void btn_absent(object sender, EventArgs e)
        {
            viewModel.DoStatus("AB");
            count = 0;
            SelectAll.Source = "unchked.png";
            viewModel.isCheckedall = false;
            updatelist();
        }

        /// <summary>
        /// Same steps as the absent button, with the code "L2".
        /// </summary>
        public void btn_Late(object sender, EventArgs e)
        {
            viewModel.DoStatus("L2");
            count = 0;
            SelectAll.Source = "unchked.png";
            viewModel.isCheckedall = false;
            updatelist();
        }

        /// <summary>
        /// Same steps as the absent button, with the code "PR".
        /// </summary>
        public void btn_present(object sender, EventArgs e)
        {
            viewModel.DoStatus("PR");
            count = 0;
            SelectAll.Source = "unchked.png";
            viewModel.isCheckedall = false;
            updatelist();
        }

        /// <summary>
        /// Clearing ItemsSource first makes the ListView rebuild its rows, because setting it again
        /// to the list it already holds is not seen as a change, and the changed img and isChecked
        /// values would not show.
        /// </summary>
        public void updatelist()
        {
            listname.ItemsSource = null;
            listname.ItemsSource = viewModel.AttendanceStudentsList;
        }
        
    }
}
