/*
 * Lists positions from a view model and opens a task page for a tapped entry. Both constructors go
 * through commonInit, and only the second stores a navigation interface, which then decides how
 * the task page is pushed. The positions are fetched again each time the page appears, and the
 * empty-result label is switched from the outcome.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using PELDADOR.Models;
using static CytaRex.MarzView;

namespace CytaRex
{
    public partial class MarzView : ContentPage
    {
        private MarzViewModel viewModel;

        public IFormNavigation iNavigation;

        public MarzView()
        {
            commonInit();
        }

        public MarzView(IFormNavigation navigationInterface)
        {
            // commonInit runs before the field is set, so nothing inside it can use iNavigation.
            commonInit();
            iNavigation = navigationInterface;
        }

        private void commonInit()
        {
            InitializeComponent();
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Marz-Veiw");


            viewModel = new MarzViewModel();
            BindingContext = viewModel;

            // Each alert from the view model is shown with its own title and text and a fixed
            // accept caption.
            viewModel.fireAlert += (title, text) =>
            {
                DisplayAlert(title, text, "موافق");
            };
        }

        protected override async void OnAppearing()
        {
            // The fetch is awaited before the positions are read, so the label matches the fresh
            // result; a null list counts as empty.
            await viewModel.getPositions();

            if (viewModel.positions != null && viewModel.positions.Count > 0)
            {
                NoResultLabel.IsVisible = false;
            }
            else
            {
                NoResultLabel.IsVisible = true;
            }
        }

        private event ConnectivityChangedEventHandler ConnectivityChanged;

        public class ConnectivityChangedEventArgs : EventArgs
        {
            public Boolean IsConnected { get; set; }
        }

        public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Using `as` gives null rather than throwing when the tapped item is not a Table.
            Table tsk = e.Item as Table;

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Marz-Veiw-Select-Action");


            var tasksView = new PELDADOR.Forms.MarzTasksView(viewModel, tsk, iNavigation);

            // With a navigation interface, the task page goes through it; otherwise it is pushed
            // onto the detail navigation of the app's master-detail page.
            if (iNavigation != null)
            {
                iNavigation.PushForm(tasksView);
            }
            else
                XamarinApplication.MDPage.Detail.Navigation.PushAsync(tasksView);

            if (e.Item == null)
                return;

            //Deselect Item
            ((ListView)sender).SelectedItem = null;
        }
    }
}
