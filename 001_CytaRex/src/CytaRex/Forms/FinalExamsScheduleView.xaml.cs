/*
 * Shows the final exam schedule: the page binds to a view model that starts loading the schedule
 * as the page is built, and selecting an entry opens a detail page for that exam.
 */
using PELDADOR.Models;
using XLabs.Forms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using System.Net.Http;

namespace CytaRex.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)] // do not removeb this line
    public partial class FinalExamsScheduleView : ContentPage
    {
        // =====================================================================
        //  Attributes
        private ExamScheduleViewModel examSechVM;

        // =====================================================================
        //                             Constructors
        public FinalExamsScheduleView()
        {
            InitializeComponent();

            examSechVM = new ExamScheduleViewModel();
            // The view model becomes the binding context before LoadSchedule is called on that
            // same instance.
            BindingContext = examSechVM;
            examSechVM.LoadSchedule();
        }


        // =====================================================================
        //  Methods
        private void OnSelection(object sender, SelectedItemChangedEventArgs e)
        {
            // A deselection gives a null SelectedItem, which this cast passes through unchanged.
            FinalExamSchedual selectedCourse = (FinalExamSchedual)e.SelectedItem;
            // The push is animated and not awaited, so the handler returns before navigation
            // finishes.
            Navigation.PushAsync(new ExamCardInfoView(selectedCourse), true);
        }
    }
}
