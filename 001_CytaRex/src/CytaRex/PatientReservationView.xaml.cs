/*
 * Runs a booking form in which the user picks a clinic department, then a service provider, a
 * date, a time and a patient, and then submits a reservation. Each picker handler clears the
 * choices below it and asks the view model to load the next list. The view model replies through
 * its DataIsFilled events, whose handlers bind the matching picker to the loaded collection or
 * show an error when it is empty. The chosen ids live in the *_picker properties, where 0, an
 * empty date or a time index of -1 means nothing is chosen. The queue type fetched for the date
 * decides whether slot or walk-in times are offered and which reservation call is made.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.ViewModels;
using CytaRex.Models;
using CytaRex.Localization;

namespace CytaRex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientReservationView : ContentPage
    {


        /// <summary>
        /// The one view model instance, which is also the BindingContext, so the string paths
        /// passed to SetBinding in bindviewmodel resolve against its collections.
        /// </summary>
        QlessReservationViewModel _qlessreserViewModel;
        /// <summary>
        /// Key of the chosen department. 0 means none, and the book handler reports a missing
        /// clinic for that value.
        /// </summary>
        public int DeptID_picker { get; private set; }
        public int DocId_picker { get; private set; }
        /// <summary>
        /// The chosen day, copied as the theDay string of the selected date entry. An empty string
        /// means no date is chosen.
        /// </summary>
        public string Date_picker { get; private set; }
        /// <summary>
        /// Queue id taken from the chosen slot or walk-in entry and passed to the reservation call.
        /// </summary>
        public int QueuID_picker { get; private set; }
        public int PatientID_picker { get; private set; }
        /// <summary>
        /// Set only for slot queues. It stays 0 for walk-in bookings because
        /// TimePicker_DateSelected clears it before reading the picker.
        /// </summary>
        public int Slot_Number { get; private set; }
        /// <summary>
        /// Index of the chosen time in whichever time picker is active. -1 means no time is chosen,
        /// and the book handler refuses to continue on that value.
        /// </summary>
        public int selectedTimeIndex { get; set; } = -1;
        /// <summary>
        /// PatientName, BookedTime, DoctorName and ServiceName hold display text that is used only
        /// to build the confirmation message before booking.
        /// </summary>
        public string PatientName { get; set; }
        public string BookedTime { get; set; }
        public string DoctorName { get; set; }
        public string ServiceName { get; set; }


        public PatientReservationView()
        {
            // Creates the named XAML elements, such as the pickers and labels, that the event
            // handlers below read and change.
            InitializeComponent();
         
            _qlessreserViewModel = new QlessReservationViewModel();
            // Set before bindviewmodel runs, so that the path bindings made later inside its
            // handlers find the view model's collections.
            BindingContext = _qlessreserViewModel;

            bindviewmodel();

            // Lets the view model raise alerts on this page, with the localized accept caption as
            // the only button.
            _qlessreserViewModel.fireAlert += (string title, string text) => DisplayAlert(
                   title, text, Messages1.Accept);
            

        }

        /// <summary>
        /// Subscribes one handler to each list-loaded event of the view model. Each handler binds a
        /// picker only when its list has items. The try block covers the subscriptions themselves,
        /// not the later runs of the handlers.
        /// </summary>
        private void bindviewmodel()
        {
            try
            {
                _qlessreserViewModel.DataIsFilled += async () =>
                  {
                      
                      // An empty department list leaves the clinic picker unbound, so the user
                      // cannot start the chain of selections.
                      if (_qlessreserViewModel.GetCDepartment.Count != 0)
                      {
                          ClinicDeptPicker.SetBinding(Picker.ItemsSourceProperty, "GetCDepartment");
                      }
                      else
                      {
                          await DisplayAlert(Messages.Error, LocalPatientReservation.LBLErrorNoClinic, Messages1.Accept);
                      }

                  };

                _qlessreserViewModel.DataIsFilled_2 += async () =>
                {
                    
                    // Binding the doctor list also enables the doctor picker, which opens the next
                    // step of the form.
                    if (_qlessreserViewModel.GetCDoctors.Count != 0)
                    {
                        DoctorPicker.SetBinding(Picker.ItemsSourceProperty, "GetCDoctors");
                        DoctorPicker.IsEnabled = true;
                    }
                    else
                    {
                        await DisplayAlert(Messages.Error, LocalPatientReservation.LBLErrorNoSerProvider, Messages1.Accept);
                    }

                };

                _qlessreserViewModel.DataIsFilled_3 += async () =>
                {
                    
                    // An empty patient list shows LBLErrorHaveReserv and leaves the patient picker
                    // unbound. The picker itself is enabled only by the two time-list handlers
                    // further down.
                    if (_qlessreserViewModel.GetPatient.Count != 0)
                    {
                        PatientPicker.SetBinding(Picker.ItemsSourceProperty, "GetPatient");
                    }
                    else
                    {
                        await DisplayAlert(Messages.Error, LocalPatientReservation.LBLErrorHaveReserv, Messages1.Accept);
                    }

                };

                _qlessreserViewModel.DataIsFilled_4 += async () =>
                {
                    
                    // The doctor's schedule fills the date picker, and the picker becomes usable
                    // only when at least one available date came back.
                    if (_qlessreserViewModel.GetDoctorScheduleF.Count != 0)
                    {
                        ReservationDatePicker.SetBinding(Picker.ItemsSourceProperty, "GetDoctorScheduleF");
                        ReservationDatePicker.IsEnabled = true;
                    }
                    else
                    {
                        await DisplayAlert(Messages.Error, LocalPatientReservation.LBLNoClinicToday, Messages1.Accept);
                    }

                };

                _qlessreserViewModel.DataIsFilled_5 += async () =>
                {
                   
                    // Walk-in times enable both the time picker and the patient picker, so a
                    // patient can be picked only after a time list exists for the date.
                    if (_qlessreserViewModel.GetWalkinAvailability.Count != 0)
                    {
                        ReservationWTimePicker.SetBinding(Picker.ItemsSourceProperty, "GetWalkinAvailability");
                        ReservationWTimePicker.IsEnabled = true;
                        PatientPicker.IsEnabled = true;
                    }
                    else
                    {
                        await DisplayAlert(Messages.Error, LocalPatientReservation.LBLNoClinicToday, Messages1.Accept);
                    }

                };

                _qlessreserViewModel.DataIsFilled_6 += async () =>
                {
                    
                    // Works the same way as the walk-in handler above, but for the slot time
                    // picker of slot-type queues.
                    if (_qlessreserViewModel.GetSlotAvailability.Count != 0)
                    {
                        ReservationSlTimePicker.SetBinding(Picker.ItemsSourceProperty, "GetSlotAvailability");
                        ReservationSlTimePicker.IsEnabled = true;
                        PatientPicker.IsEnabled = true;
                    }
                    else
                    {
                        await DisplayAlert(Messages.Error, LocalPatientReservation.LBLNoClinicToday, Messages1.Accept);
                    }

                };

            
            }
            catch (Exception ex)
            {


                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
        }
       
        /// <summary>
        /// Clears the department id and resets the doctor choice before anything is loaded, so no
        /// doctor from the previous department can stay selected.
        /// </summary>
        private void ClinicDeptPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeptID_picker = 0;
            // Setting the index to -1 raises DoctorPicker_SelectedIndexChanged, which in turn
            // clears the date and patient pickers.
            DoctorPicker.SelectedIndex = -1;
           
            // An index of -1 arrives when the form is cleared. In that case the id stays 0 and no
            // doctor list is requested.
            if (ClinicDeptPicker.SelectedIndex > -1)
            {
                var dept = (CDepartment)ClinicDeptPicker.SelectedItem;
                DeptID_picker = dept.Key;
                _qlessreserViewModel.getClinicDoctorsList(DeptID_picker);
              
            }
        }

        private void DoctorPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
           
            DocId_picker = 0;
            ReservationDatePicker.SelectedIndex = -1;
            PatientPicker.SelectedIndex = -1;
            // SelectedItem is null after a reset to -1, so a cleared picker leaves DocId_picker at
            // 0 and skips the schedule request.
            var doc = (CDoctors)DoctorPicker.SelectedItem;
            if (doc != null)
            {
                DocId_picker = doc.ServiceProviderID;
                DoctorName = doc.ServiceProviderName;
                ServiceName = doc.ServiceName;

                // The schedule is requested for the current month and year from the device clock,
                // and the department id chosen earlier is passed along with the provider id.
                int month = DateTime.Now.Month;
                int year = DateTime.Now.Year;
                _qlessreserViewModel.getDoctorSchedule(DocId_picker, month, year, DeptID_picker);
               
            }

        }

        /// <summary>
        /// Runs when a date is chosen. It clears everything below the date, loads the patients and
        /// the queue type for that day, and then shows the time picker that matches the queue type.
        /// </summary>
        private async void DatePicker_DateSelectedAsync(object sender, EventArgs e)
        {

            try
            {
                // Every choice after the date is cleared first, so a time or patient left over
                // from an earlier date cannot be booked. selectedTimeIndex goes back to -1 here.
                Date_picker = "";
                QueuID_picker = 0;
                PatientID_picker = 0;
                selectedTimeIndex = -1;
                PatientPicker.SelectedIndex = -1;
                ReservationWTimePicker.SelectedIndex = -1;
                ReservationSlTimePicker.SelectedIndex = -1;
                // Hides the whole time section. Only the picker that matches the newly fetched
                // queue type is shown again below.
                if (TimePickerLBL.IsVisible)
                {
                    TimePickerLBL.IsVisible = false;
                    WalkinTime.IsVisible = false;
                    slotTime.IsVisible = false;
                }

               



                var Date = (CAvailableDates)ReservationDatePicker.SelectedItem;
                if (Date != null)
                {
                    Date_picker = Date.theDay;

                   
                    _qlessreserViewModel.getPatientList(DocId_picker, Date_picker);
                    // The queue type is awaited because _queueType is read on the very next lines.
                    // The patient list itself arrives through the DataIsFilled_3 handler.
                    await _qlessreserViewModel.getQueueType(DocId_picker, DeptID_picker, Date_picker);
                    // A null patient collection stops here with AlertNoAllowedPatient. Otherwise
                    // the queue type chooses the branch below.
                    if (_qlessreserViewModel.GetPatient != null)
                    {
                        // Type 1 shows the slot picker and loads slots, type 2 only shows a
                        // notice, and type 4 shows the walk-in picker and loads walk-in times. Any
                        // other value shows the no-clinic error.
                        if (_qlessreserViewModel._queueType == 1)
                        {
                            slotTime.IsVisible = true;
                            TimePickerLBL.IsVisible = true;
                            _qlessreserViewModel.getSlot(DocId_picker, Date_picker, DeptID_picker);
                        }
                        // Single Queue
                        else if (_qlessreserViewModel._queueType == 2)
                        {
                            await DisplayAlert("Alert", "This service is still under development.", "OK");
                        }
                        // Walkin
                        else if (_qlessreserViewModel._queueType == 4)
                        {
                            WalkinTime.IsVisible = true;
                            TimePickerLBL.IsVisible = true;
                            _qlessreserViewModel.getWalkin(DocId_picker, Date_picker, DeptID_picker);
                        }
                        else
                        {
                            await DisplayAlert(Messages.Error, LocalPatientReservation.LBLErrorNoClinic, Messages1.Accept);
                        }
                    }
                    else
                    {
                        await DisplayAlert(Messages.Error, LocalPatientReservation.AlertNoAllowedPatient, Messages1.Accept);
                    }
                }
            }catch(Exception ex)
            {


                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// One handler serves both time pickers, and the stored queue type decides which picker it
        /// reads. The queue id and slot number are cleared first, so a null item from a cleared
        /// picker leaves both at 0.
        /// </summary>
        private void TimePicker_DateSelected(object sender, EventArgs e)
        {
            QueuID_picker = 0;
            Slot_Number = 0;
            // Slot
            if (_qlessreserViewModel._queueType == 1)
            {
                var Slot = (Models.Common.SlotTime)ReservationSlTimePicker.SelectedItem;
                if (Slot != null)
                {
                    // For example, picking the third slot sets selectedTimeIndex to 2 and copies
                    // that slot's From text into BookedTime for the confirmation message.
                    QueuID_picker = Slot.QueuID;
                    Slot_Number = Slot.No;
                    selectedTimeIndex = ReservationSlTimePicker.SelectedIndex;
                    BookedTime = Slot.From;

                }
            }
            else if (_qlessreserViewModel._queueType == 2)
            {
                DisplayAlert("Alert", "This service is still under development.", "OK");
            }
            // Walkin
            else if (_qlessreserViewModel._queueType == 4)
            {
                var Slot = (Walkin)ReservationWTimePicker.SelectedItem;
                if (Slot != null)
                {
                    // Walk-in entries give a queue id and a FromTO text but no slot number, so
                    // Slot_Number keeps the 0 set at the top of this handler.
                    QueuID_picker = Slot.QueuID;
                    selectedTimeIndex = ReservationWTimePicker.SelectedIndex;
                    BookedTime = Slot.FromTO;
                }
            }
            else
            {
                DisplayAlert(Messages.Error, LocalPatientReservation.LBLErrorNoClinic, Messages1.Accept);
            }

        }

        /// <summary>
        /// A cleared patient picker gives a null item and leaves PatientID_picker at 0, which the
        /// book handler reports as a missing patient.
        /// </summary>
        private void PatientPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            PatientID_picker = 0;
            var Patient = (AllowedPatient)PatientPicker.SelectedItem;
            if (Patient != null)
            {
                PatientID_picker = Patient.PatientID;
                PatientName = Patient.FullName;


            }
        }

        /// <summary>
        /// Checks the choices in the order of the form, and the first missing one stops with its
        /// own alert. The loading popup stays visible for the whole handler and is hidden at the
        /// end of every path that finishes normally.
        /// </summary>
        private async void TapGestureRecognizerBook_Tapped(object sender, EventArgs e)
        {
           

            LoadingPopUp.IsVisible = true;

            if (DeptID_picker == 0)
            {
                await DisplayAlert(Messages.Error, LocalPatientReservation.AlertNoClinic, Messages1.Accept);
            }
            else if (DocId_picker == 0)
            {
                await DisplayAlert(Messages.Error, LocalPatientReservation.AlertNoDoctor, Messages1.Accept);
            }
            else if (string.IsNullOrEmpty(Date_picker))
            {
                await DisplayAlert(Messages.Error, LocalPatientReservation.AlertNoDate, Messages1.Accept);
            }
            else if (selectedTimeIndex == -1)
            {
                await DisplayAlert(Messages.Error, LocalPatientReservation.AlertNoTime, Messages1.Accept);
            }
            else if (PatientID_picker == 0)
            {
                await DisplayAlert(Messages.Error, LocalPatientReservation.AlertNoPatient, Messages1.Accept);
            }
            else
            {

                WalkinReservation WalkinData = new WalkinReservation() { };
                WalkinReservation SlotData = new WalkinReservation() { };

                //Slot
                if (_qlessreserViewModel._queueType == 1)
                {

                    // The confirmation joins patient, service, provider, date and time, one per
                    // line, each after a fixed label. Accepting books the reservation, and
                    // cancelling clears the form.
                    var confirm_reserv = await DisplayAlert(LocalPatientReservation.Confirmation, "المراجع: " + PatientName + "\nالعيادة: " + ServiceName + "\nمقدم الخدمة: " + DoctorName + "\nالتاريخ: " + Date_picker + "\nالوقت: " + BookedTime, Messages1.Accept, Messages.Cancel);
                    if (confirm_reserv)
                    {
                        // A slot reservation sends the patient id, the slot number and the queue
                        // id, and the result code is then read from _resevSlot.
                        await _qlessreserViewModel.ResevSlot(PatientID_picker, Slot_Number, QueuID_picker);
                        // Each listed BookResulte code maps to one localized status message. A
                        // code that is not listed shows no message, and the page is still popped
                        // afterwards.
                        switch (_qlessreserViewModel._resevSlot.Result)
                        {
                            case (int)BookResulte.Success:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLBookedSuccess, Messages1.Accept);
                                break;
                            case (int)BookResulte.Double:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLBookedBefore, Messages1.Accept);
                                break;
                            case (int)BookResulte.DateDouble:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLBookedBeforeWith, Messages1.Accept);
                                break;
                            case (int)BookResulte.QueueNum:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLErrorinQueueNum, Messages1.Accept);
                                break;
                            case (int)BookResulte.Full:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLClinicFull, Messages1.Accept);
                                break;
                            case (int)BookResulte.QueueStatus:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLErrorFailedBook, Messages1.Accept);
                                break;
                            case (int)BookResulte.SameDay:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.CantReserveInSameDay, Messages1.Accept);
                                break;
                            case (int)BookResulte.MaxInWeek:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.MaxAllowInWeek, Messages1.Accept);
                                break;
                        }
                        // Leaves the page after any result, success or refusal, and goes back to
                        // the previous page in the detail navigation stack.
                        await XamarinApplication.MDPage.Detail.Navigation.PopAsync();
                    }
                    else
                    {
                        // Declining the confirmation keeps the page open and resets every
                        // selection, so the user has to start again from the department.
                        clearpickers();
                    }
                }
                // Single Queue
                else if (_qlessreserViewModel._queueType == 2)
                {
                    await DisplayAlert("Alert", "This service is still under development.", Messages1.Accept);
                }
                // Walkin
                else if (_qlessreserViewModel._queueType == 4)
                {
                    var confirm_reserv = await DisplayAlert(LocalPatientReservation.Confirmation, "المراجع: " + PatientName + "\nالعيادة: " + ServiceName + "\nمقدم الخدمة: " + DoctorName + "\nالتاريخ: " + Date_picker + "\nالوقت: " + BookedTime, Messages1.Accept, Messages.Cancel);
                    if (confirm_reserv)
                    {
                        // A walk-in reservation needs only the patient id and the queue id. It
                        // uses no slot number.
                        await _qlessreserViewModel.ResevWalkin(PatientID_picker, QueuID_picker);
                        

                        // Uses the same mapping from result codes to messages as the slot branch,
                        // but reads the code from _resevWalkin.
                        switch (_qlessreserViewModel._resevWalkin.Result)
                        {
                            case (int)BookResulte.Success:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLBookedSuccess, Messages1.Accept);
                                break;
                            case (int)BookResulte.Double:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLBookedBefore, Messages1.Accept);
                                break;
                            case (int)BookResulte.DateDouble:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLBookedBeforeWith, Messages1.Accept);
                                break;
                            case (int)BookResulte.QueueNum:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLErrorinQueueNum, Messages1.Accept);
                                break;
                            case (int)BookResulte.Full:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLClinicFull, Messages1.Accept);
                                break;
                            case (int)BookResulte.QueueStatus:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.LBLErrorFailedBook, Messages1.Accept);
                                break;
                            case (int)BookResulte.SameDay:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.CantReserveInSameDay, Messages1.Accept);
                                break;
                            case (int)BookResulte.MaxInWeek:
                                await DisplayAlert(LocalPatientReservation.LBLBookStatus, LocalPatientReservation.MaxAllowInWeek, Messages1.Accept);
                                break;
                        }
                        await XamarinApplication.MDPage.Detail.Navigation.PopAsync();
                    }
                    else
                    {
                        clearpickers();
                    }
                }
                else
                {
                    // A queue type other than 1, 2 or 4 at booking time shows the network error
                    // text instead of booking.
                    await DisplayAlert(Messages.Error, Messages.NetworkError, Messages1.Accept);
                }




            }

            LoadingPopUp.IsVisible = false;
        }

        /// <summary>
        /// Puts every picker and its backing value into the nothing-chosen state that the book
        /// handler tests for, working from the department down to the time pickers.
        /// </summary>
        private void clearpickers()
        {
            ClinicDeptPicker.SelectedIndex = -1;
            DeptID_picker = 0;
            DoctorPicker.SelectedIndex = -1;
            DocId_picker = 0;
            ReservationDatePicker.SelectedIndex = -1;
            Date_picker = "";
            QueuID_picker = 0;
            PatientID_picker = 0;
            PatientPicker.SelectedIndex = -1;
            BookedTime = "";
            ReservationWTimePicker.SelectedIndex = -1;
            ReservationSlTimePicker.SelectedIndex = -1;
        }
    }
}
