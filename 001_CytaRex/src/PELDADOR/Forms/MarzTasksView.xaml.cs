/*
 * Shows the tasks of one table position, loaded through the view model, and shows a no-result
 * label when there are none. Tapping a task fetches its details and shows them in an alert. The
 * view model can raise its own alerts through fireAlert, which the page shows as dialogs.
 */
using System;
using System.Linq;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace PELDADOR.Forms
{
    public partial class MarzTasksView : ContentPage
    {
        CytaRex.MarzViewModel marzViewModel;
        private PELDADOR.Models.Table currentPosition;
        public CytaRex.IFormNavigation iNavigation;

        public MarzTasksView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The view model becomes the binding context for the XAML, and the position is kept for
        /// the task load in OnAppearing.
        /// </summary>
        public MarzTasksView(CytaRex.MarzViewModel viewModel, PELDADOR.Models.Table position, CytaRex.IFormNavigation iNav)
        {
            InitializeComponent();
            Analytics.TrackEvent("MarzTasks-View");

            marzViewModel = viewModel;
            BindingContext = viewModel;
            currentPosition = position;
            iNavigation = iNav;

            marzViewModel.fireAlert += (string title, string text) => {
                DisplayAlert(title, text, CytaRex.Localization.Messages1.Accept);
            };
        }

        protected async override void OnAppearing()
        {
            // Tasks reload each time the page appears, and the label shows when tasks is null or
            // empty.
            await marzViewModel.getTasksForPosition(currentPosition);

            if (marzViewModel.tasks == null || marzViewModel.tasks.Count <= 0)
            {
                NoResultLabel.IsVisible = true;
            }
            else
            {
                NoResultLabel.IsVisible = false;
            }
        }

        async void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            Analytics.TrackEvent("MarzTasks-View-SelectTask-Action");

            var selectedItem = e.Item as PELDADOR.Models.Table;
            if (selectedItem == null) return;
            var details = await marzViewModel.getTaskDetails(selectedItem);
            DisplayAlert(selectedItem.Title, details, CytaRex.Localization.Messages1.Accept);

            // Resetting SelectedItem clears the row's selected state once the details have been
            // fetched.
            if (e.Item == null) return;
            ((ListView)sender).SelectedItem = null;
        }
    }
}
