/*
 * Shows student details bound to a StudentInfoViewModel, logs an analytics event when opened, and
 * shows the view model's alerts as dialogs.
 */
using CytaRex;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;

namespace PELDADOR.Forms
{
    public partial class StudentInfoView : ContentPage
    {
        /// <summary>
        /// Created by the field initializer, so it already exists when the constructor binds it.
        /// </summary>
        StudentInfoViewModel viewModel = new StudentInfoViewModel();
        public StudentInfoView()
        {
            InitializeComponent();

            Analytics.TrackEvent("LocalStudentInfo-View");
            BindingContext = viewModel;
            viewModel.fireAlert += (title, text) =>
            {
                DisplayAlert(title, text, CytaRex.Localization.Messages1.Accept);
            };

        }
    }
}
