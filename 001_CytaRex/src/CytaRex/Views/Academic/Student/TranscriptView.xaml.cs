/*
 * Shows a student's transcript by term in a Xamarin.Forms page. The constructor builds the page,
 * binds a new view model and starts loading the terms. Picking a term asks the view model for that
 * term's transcript, with the loading indicator running meanwhile. Errors are passed to
 * ExceptionHandler.
 */
using CytaRex.ViewModels.Academic.Student;
using CytaRex.Services.Common;

using Microsoft.AppCenter.Analytics;
using CytaRex.Models.Academic.Student;
using CytaRex.Localization.Academic.Student;
using CytaRex.Localization.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Student
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TranscriptView : BaseView
    {
        /// <summary>
        /// Created in the constructor before ConfigurePicker runs, since both handlers await calls
        /// on it.
        /// </summary>
        ViewModels.Academic.Student.TranscriptViewModel transcriptVM;

        public TranscriptView()
        {
            try
            {
                Analytics.TrackEvent("TranscriptView-View");
                InitializeComponent();
                transcriptVM = new ViewModels.Academic.Student.TranscriptViewModel();
                BindingContext = transcriptVM;
                // Runs after InitializeComponent and the view model assignment, because it uses
                // loadingIndicator and transcriptVM.
                ConfigurePicker();
            }
            catch (System.Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// The constructor does not await this async void method, so its own catch handles failures
        /// during term loading.
        /// </summary>
        private async void ConfigurePicker()
        {
            try
            {
                loadingIndicator.IsRunning = true;

                await transcriptVM.getTermsAsync();

                loadingIndicator.IsRunning = false;
                loadingIndicator.IsVisible = false;
            }
            catch (System.Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        async void Picker_OnSelectedIndexChanged(object sender, System.EventArgs e) {
            try
            {
                Analytics.TrackEvent("Transcript-View-GetTranscriptForTerm-Action");
                var picker = sender as Picker;

                var selectedItem = picker.SelectedItem;

                loadingIndicator.IsRunning = true;

                // The picker's selected index is what identifies the term for the view model.
                await transcriptVM.GetTranscript(termsPicker.SelectedIndex);

                loadingIndicator.IsRunning = false;
                loadingIndicator.IsVisible = false;
            }
            catch (System.Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
