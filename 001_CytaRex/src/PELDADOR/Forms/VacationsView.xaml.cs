/*
 * Vacations page with three tabs, history, under-process follow-up and a request form, all backed
 * by one VacationsViewModel. The view model exists before the constructor runs and is set as
 * BindingContext ahead of InitializeComponent, after which bindViewModel hooks its empty-state and
 * alert callbacks. Each tab handler logs an analytics event, switches the selection marker and
 * which list or form is visible, and passes the tapped label's text to selectTab. The send button
 * calls requestVacation, and the date and day-count entries get length limits as the user types.
 */
using CytaRex;
using CytaRex.ViewModels;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PELDADOR.Forms
{
    public partial class VacationsView : ContentPage
    {
        VacationsViewModel viewModel = new VacationsViewModel();
        public VacationsView()
        {
            BindingContext = viewModel;

            InitializeComponent();
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Vacations-View");
            bindViewModel();
        }

        private void bindViewModel()
        {
            // The view model decides when the empty-state label shows on the list tabs, passing
            // true or false.
            viewModel.showNoResultLabel += (enabled) =>
            {
                NoResultLabel.IsVisible = enabled;
            };

            viewModel.fireAlert += (title, text) =>
            {
                DisplayAlert(title, text, CytaRex.Localization.Messages1.Accept);
            };
        }

        void Tab_OnClickedBack(object sender, EventArgs e)
        {
            var tabTapped = (Label)sender;

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Vacations-View-Open History");


             // Exactly one selection marker and one content area stay visible; the other tab
             // handlers follow the same pattern with different choices.
             PrevSelected.IsVisible = true;
              RequestSelected.IsVisible = false;
              FollowSelected.IsVisible = false;
              Requestform.IsVisible = false;
              VacationsUnderProcessListView.IsVisible = false;
              VacationsHistoryListView.IsVisible = true;


             // The tab is identified by the label's displayed text, not by a TabType value.
             viewModel.selectTab(tabTapped.Text);
        }

        void Tab_OnClickedNext(object sender, EventArgs e)
        {
            var tabTapped = (Label)sender;
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Vacations-View-Open Follow up");


            PrevSelected.IsVisible = false;
             RequestSelected.IsVisible = false;
             FollowSelected.IsVisible = true;
             Requestform.IsVisible = false;
             VacationsHistoryListView.IsVisible = false;
             VacationsUnderProcessListView.IsVisible = true;


            viewModel.selectTab(tabTapped.Text);
        }

		void Tab_OnClickedVacationRequast(object sender, EventArgs e)
        {
            var tabTapped = (Label)sender;

            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Vacations-View-Open Request");


            PrevSelected.IsVisible = false;
             RequestSelected.IsVisible = true;
             FollowSelected.IsVisible = false;
             VacationsUnderProcessListView.IsVisible = false;
             VacationsHistoryListView.IsVisible = false;
             Requestform.IsVisible = true;
            // Only the request tab hides NoResultLabel itself; the list tabs leave it to the view
            // model's callback.
            NoResultLabel.IsVisible = false;

            viewModel.selectTab(tabTapped.Text);
        }

        void sendButtonClicked(object sender, EventArgs e)
        {
            viewModel.requestVacation();
        }

        /// <summary>
        /// Day, month and vacation-day entries pass 2 as the limit, enough for values such as 31 or
        /// 12; the year entry passes 4.
        /// </summary>
        void EditorDay_OnTextChanged(object sender, TextChangedEventArgs c) => UIHelper.LimitEntryToNumOfCharacters(sender, 2);

        void EditorMonth_OnTextChanged(object sender, TextChangedEventArgs c) => UIHelper.LimitEntryToNumOfCharacters(sender, 2);

        void EditorYear_OnTextChanged(object sender, TextChangedEventArgs c) => UIHelper.LimitEntryToNumOfCharacters(sender, 4);

        void EditorVacationDays_OnTextChanged(object sender, TextChangedEventArgs c) => UIHelper.LimitEntryToNumOfCharacters(sender, 2);
    }
}
