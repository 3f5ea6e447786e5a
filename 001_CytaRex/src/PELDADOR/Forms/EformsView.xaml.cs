/*
 * Code-behind for a page with three tabs: a visa request form, a permission request form and a
 * follow-up list of past requests. The constructor creates one EFormsViewModel and uses it as the
 * binding context. It hooks the pickers so their selected indexes are copied into the view model,
 * and defaults to new-visa mode with fee index 0. bindViewModel then fills the pickers and
 * subscribes to the view model's events for decisions, alerts, clears and history. The tap and
 * check handlers only toggle visibility and set index fields; sending and loading are left to the
 * view model.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex;
using CytaRex.Localization;
using PELDADOR.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace PELDADOR.Forms
{
    public partial class EFormsView : ContentPage
    {
        /// <summary>
        /// The one view model shared by every handler below; it is created in the constructor
        /// before any handler can run.
        /// </summary>
        EFormsViewModel eFormsViewModel;
        public EFormsView()
        {
            InitializeComponent();
            Analytics.TrackEvent("Eforms-View");
            eFormsViewModel = new EFormsViewModel();
            BindingContext = eFormsViewModel;
            // These three pickers copy their index on Unfocused, so the view model only sees a
            // choice once the picker loses focus; the permission picker uses SelectedIndexChanged
            // instead.
            this.visaDurationPicker.Unfocused += (sender, e) =>
            {
                var e_Forms_Picker = (Picker)sender;
                eFormsViewModel.selectedDurationOfVisaIndex = e_Forms_Picker.SelectedIndex;
            };
            this.anjezPicker.Unfocused += (sender, e) =>
            {
                var e_Forms_Picker = (Picker)sender;
                eFormsViewModel.selectedProganjzIndex = e_Forms_Picker.SelectedIndex;
            };
            this.decisionsPicker.Unfocused += (sender, e) =>
            {
                var e_Forms_Picker = (Picker)sender;
                eFormsViewModel.selectedDecisionIndex = e_Forms_Picker.SelectedIndex;
            };

            // Starts in new-visa mode, with issue/cancel index 0 and fee index 0, matching what
            // NewVisaChecked and YesChecked set.
            NewVisaCheck.IsVisible = true;
            CancelVisaCheck.IsVisible = false;
            eFormsViewModel.selectedIssueOrCancelIndex = 0;
            eFormsViewModel.selectedPaymentOfFeesIndex = 0;

            // Must run after the view model exists, since it reads its lists and subscribes to its
            // events.
            bindViewModel();
        }

        private void bindViewModel()
        {
            // Items are appended once here from the view model's fixed lists; picker indexes
            // therefore line up with positions in those lists.
            foreach (var permistionType in eFormsViewModel.permissionTypes)
            {
                permissionTypePicker.Items.Add(permistionType);
            }
            foreach (var duration in eFormsViewModel.durationOfVisa)
            {
                visaDurationPicker.Items.Add(duration);
            }
            foreach (var pro in eFormsViewModel.proganjz)
            {
                anjezPicker.Items.Add(pro);
            }
            // Each raise appends every DEC_NO to whatever decisionsPicker already holds; a null or
            // empty list hides the decision section.
            eFormsViewModel.decisionsDataChangedEvent += () =>
            {
                List<Table> decisions = eFormsViewModel.decisions;
                if (decisions != null && decisions.Count > 0)
                {
                    foreach (var decision in decisions)
                    {
                        decisionsPicker.Items.Add(decision.DEC_NO);
                    }

                }
                else
                {
                    DecisionView.IsVisible = false;
                }
            };
            // DisplayAlert is not awaited, so the handler returns while the alert is still
            // showing.
            eFormsViewModel.fireAlert += (title, alert) =>
            {
                DisplayAlert(title, alert, Messages1.Accept);
            };
            // Setting SelectedIndex to -1 clears the picker and raises SelectedIndexChanged, which
            // writes -1 back into selectedPermissionTypeIndex.
            eFormsViewModel.clearPermissionData += () =>
            {
                permissionTypePicker.SelectedIndex = -1;
            };
            // The view model's visa indexes are updated only on Unfocused, so this reset of the
            // pickers does not change them.
            eFormsViewModel.clearVisaData += () =>
            {
                this.visaDurationPicker.SelectedIndex = -1;
                this.anjezPicker.SelectedIndex = -1;
                this.decisionsPicker.SelectedIndex = -1;
            };
            eFormsViewModel.historyDataChanged += () =>
            {
                // The "no result" label shows when history is null or holds no entries.
                if (eFormsViewModel.history != null && eFormsViewModel.history.Count > 0)
                {
                    this.NoResultLabel.IsVisible = false;
                }
                else
                {
                    this.NoResultLabel.IsVisible = true;
                }
            };
        }

        /// <summary>
        /// Each of the three tab handlers shows one selection marker and one content panel and
        /// hides the other two; only the follow-up tab loads data.
        /// </summary>
        void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            Analytics.TrackEvent("Eforms-View-Open Request Visa");
            this.FollowUpSelected.IsVisible = false;
            this.VisaSelected.IsVisible = true;
            this.PermissionSelected.IsVisible = false;
            this.RequestsList.IsVisible = false;
            this.VisaForm.IsVisible = true;
            this.PermissionForm.IsVisible = false;
        }

        void TapGestureRecognizer_OnTapped1(object sender, EventArgs e)
        {
            Analytics.TrackEvent("Eforms-View-Open Request Permission");
            this.FollowUpSelected.IsVisible = false;
            this.VisaSelected.IsVisible = false;
            this.PermissionSelected.IsVisible = true;
            this.RequestsList.IsVisible = false;
            this.VisaForm.IsVisible = false;
            this.PermissionForm.IsVisible = true;
        }

        void TapGestureRecognizer_OnTapped2(object sender, EventArgs e)
        {
            Analytics.TrackEvent("Eforms-View-Open Follow up");
            this.FollowUpSelected.IsVisible = true;
            this.VisaSelected.IsVisible = false;
            this.PermissionSelected.IsVisible = false;
            this.RequestsList.IsVisible = true;
            this.VisaForm.IsVisible = false;
            this.PermissionForm.IsVisible = false;
            // Results come back through historyDataChanged, which toggles NoResultLabel.
            eFormsViewModel.getHistory();
        }

        /// <summary>
        /// async void handler, so any exception thrown by RequestVisa is not caught here.
        /// </summary>
        async void sendVisaClicked(object sender, EventArgs e)
        {
            await eFormsViewModel.RequestVisa();
        }

        /// <summary>
        /// Yes and No act as a radio pair: Yes sets fee index 0 and No sets index 1.
        /// </summary>
        void YesChecked(object sender, EventArgs e)
        {
            noCheck.IsVisible = false;
            yesCheck.IsVisible = true;
            eFormsViewModel.selectedPaymentOfFeesIndex = 0;
        }

        void NoChecked(object sender, EventArgs e)
        {
            noCheck.IsVisible = true;
            yesCheck.IsVisible = false;
            eFormsViewModel.selectedPaymentOfFeesIndex = 1;
        }

        /// <summary>
        /// Cancel mode shows only the visa number field and sets index 1; NewVisaChecked shows
        /// DecisionView again even if the decision list was empty.
        /// </summary>
        void CancelVisaChecked(object sender, EventArgs e)
        {
            NewVisaCheck.IsVisible = false;
            CancelVisaCheck.IsVisible = true;
            visaNumber.IsVisible = true;
            visaDuration.IsVisible = false;
            passportNumberView.IsVisible = false;
            expiryDateView.IsVisible = false;
            paymentOfFeesView.IsVisible = false;
            anjezOrderView.IsVisible = false;
            DecisionView.IsVisible = false;
            eFormsViewModel.selectedIssueOrCancelIndex = 1;
        }

        void NewVisaChecked(object sender, EventArgs e)
        {
            NewVisaCheck.IsVisible = true;
            CancelVisaCheck.IsVisible = false;
            visaNumber.IsVisible = false;
            visaDuration.IsVisible = true;
            passportNumberView.IsVisible = true;
            expiryDateView.IsVisible = true;
            paymentOfFeesView.IsVisible = true;
            anjezOrderView.IsVisible = true;
            DecisionView.IsVisible = true;
            eFormsViewModel.selectedIssueOrCancelIndex = 0;
        }

        void sendPermissionClicked(object sender, EventArgs e)
        {
            // Not awaited; the handler returns at once.
            eFormsViewModel.requestPermission();
        }

        void PermissionTypePicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            eFormsViewModel.selectedPermissionTypeIndex = picker.SelectedIndex;
        }

        void EditorYear_OnTextChanged(object sender, TextChangedEventArgs c)
        {
            // Year entries are limited to 4 characters, while month and day entries below are
            // limited to 2.
            UIHelper.LimitEntryToNumOfCharacters(sender, 4);
        }
        void EditorMonth_OnTextChanged(object sender, TextChangedEventArgs c)
        {
            UIHelper.LimitEntryToNumOfCharacters(sender, 2);
        }
        void EditorDay_OnTextChanged(object sender, TextChangedEventArgs c)
        {
            UIHelper.LimitEntryToNumOfCharacters(sender, 2);
        }
    }
}
