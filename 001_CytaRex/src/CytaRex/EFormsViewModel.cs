/*
 * Backs the employee e-forms screens, which issue or cancel a visa, request a permission for a day
 * and a time span, and load the request history. Each public action checks the bound properties in
 * a fixed order and stops at the first failure with a localized alert through fireAlert. If the
 * checks pass, it calls EmployeeServiceHelper and sets IsLoading around the await. Picker choices
 * are held as zero-based indexes, where -1 means none, and are sent to the server as one-based
 * strings. The view learns of results through fireAlert and the DataChanged events, which are
 * invoked without null checks, so handlers need to be attached before these paths run.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using CytaRex.Helpers;
using CytaRex.Models;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using CytaRex.Localization;
using CytaRex.ViewModels;
using CytaRex.Localization.Employee;
using PELDADOR.Models;

namespace CytaRex {
	public class EFormsViewModel : BaseViewModel {

		/// <summary>
		/// Raised for every validation error, server reply and network failure; the title is empty
		/// for server replies and network errors.
		/// </summary>
		public event FireAlert fireAlert;
		public delegate void FireAlert (string title, string alert);
		public delegate void DataChanged ();
		/// <summary>
		/// Zero-based picker positions, where -1 means nothing chosen, as set in the constructor.
		/// These are plain auto-properties, so changing them raises no PropertyChanged.
		/// </summary>
		public int selectedIssueOrCancelIndex { get; set; }
		public int selectedProganjzIndex { get; set; }
		public int selectedDurationOfVisaIndex { get; set; }
		public int selectedPaymentOfFeesIndex { get; set; }
		public int selectedDecisionIndex { get; set; }
		List<string> _issueOrCancel;
		public List<string> issueOrCancel {
			get { return _issueOrCancel; }
			set { SetProperty (ref _issueOrCancel, value); }
		}
		List<string> _durationOfVisa;
		public List<string> durationOfVisa {
			get { return _durationOfVisa; }
			set { SetProperty (ref _durationOfVisa, value); }
		}
		List<string> _paymentOfFees;
		public List<string> paymentOfFees {
			get { return _paymentOfFees; }
			set { SetProperty (ref _paymentOfFees, value); }
		}
		List<string> _proganjz;
		public List<string> proganjz {
			get { return _proganjz; }
			set { SetProperty (ref _proganjz, value); }
		}
		/// <summary>
		/// Filled by configureDecisions from the server; selectedDecisionIndex points into this
		/// list, and the chosen entry's DEC_NO goes out with a visa request.
		/// </summary>
		List<Table> _decisions;
		public List<Table> decisions {
			get { return _decisions; }
			set { SetProperty (ref _decisions, value); }
		}
		DateTime _expiryPassportDate;
		public DateTime expiryPassportDate {
			get { return _expiryPassportDate; }
			set { SetProperty (ref _expiryPassportDate, value); }
		}
		string _visaNum;
		public string visaNum {
			get { return _visaNum; }
			set { SetProperty (ref _visaNum, value); }
		}
		string _note;
		public string note {
			get { return _note; }
			set { SetProperty (ref _note, value); }
		}
		string _passportNum;
		public string passportNum {
			get { return _passportNum; }
			set { SetProperty (ref _passportNum, value); }
		}
		string _requestedNum;
		public string requestedNum {
			get { return _requestedNum; }
			set { SetProperty (ref _requestedNum, value); }
		}

		/// <summary>
		/// True when every character is an ASCII digit 0-9, so other digit scripts are rejected. An
		/// empty string returns true and a null one would throw in foreach, so callers test for
		/// null or empty first.
		/// </summary>
		bool IsDigitsOnly (string str)
		{
			foreach (char c in str) {
				if (c < '0' || c > '9')
					return false;
			}
			return true;
		}

		/// <summary>
		/// Returns an empty string when validation fails and null when the request throws.
		/// Otherwise it returns the server's reply text, which is also shown through fireAlert.
		/// </summary>
		public async Task<string> RequestVisa ()
		{
			// Index 0 is MakeVisa; any other value, including the unset -1, takes the cancel
			// checks below.
			if (selectedIssueOrCancelIndex == 0) { //MakeVisa
				if (selectedDurationOfVisaIndex == -1) {
					fireAlert (Messages.Error, LocalEFormsViewModel.VisaDuration);
					return "";
				} else if (String.IsNullOrEmpty (passportNum)) {
					fireAlert (Messages.Error, LocalEFormsViewModel.PassportNum);
					return "";
				} else if (String.IsNullOrEmpty (requestedNum) || selectedProganjzIndex == -1) {
					fireAlert (Messages.Error, LocalEFormsViewModel.AnjezOrderNum);
					return "";
				} else if (!IsDigitsOnly (passportNum)) {
					fireAlert (Messages.Error, LocalEFormsViewModel.PassportNumOnly);
					return "";
				} else if (!IsDigitsOnly (requestedNum)) {
					fireAlert (Messages.Error, LocalEFormsViewModel.OrderNumOnly);
					return "";
				}
			} else { //CancelVisa
				if (String.IsNullOrEmpty (visaNum)) {
					fireAlert (Messages.Error, LocalEFormsViewModel.VisaNum);
					return "";
				} else if (!IsDigitsOnly (visaNum)) {
					fireAlert (Messages.Error, LocalEFormsViewModel.VisaNumOnly);
					return "";
				}

				// Clear un-used data
				selectedDurationOfVisaIndex = -1;
				passportNum = "";
			}

			Analytics.TrackEvent ("Eforms-View-RequestVisa-Action");

			// No culture is given, so each '/' in the pattern becomes the current culture's date
			// separator.
			var expiryDate = expiryPassportDate.ToString ("yyyy/MM/dd");
			// Maps the picker position to a one-based code, so day30 at index 1 is sent as "2".
			// After a cancel the index was reset to -1, so the value goes out empty.
			var durationOfVisaItemValue = selectedDurationOfVisaIndex != -1 ? (selectedDurationOfVisaIndex + 1).ToString () : ""; //QyomKhdmh
			// With no decision chosen, the decision field is sent empty.
			var decision = selectedDecisionIndex != -1 ? decisions [selectedDecisionIndex].DEC_NO : "";
			var proganjz = selectedProganjzIndex != -1 ? (selectedProganjzIndex + 1).ToString () : "";
			//Send the request to the server
			string response = null;
			try {
				IsLoading = true;
				// The type is sent 1-based, so issue is "1" and cancel "2". A fee option that
				// was not chosen is sent as an empty string.
				response = await EmployeeServiceHelper.sharedHelper ().RequestVisa ((selectedIssueOrCancelIndex + 1).ToString (), visaNum,
					durationOfVisaItemValue, passportNum, expiryDate, selectedPaymentOfFeesIndex != -1 ? paymentOfFees [selectedPaymentOfFeesIndex] : "", requestedNum, note, decision, proganjz);
				IsLoading = false;
				fireAlert ("", response);
			} catch (Exception ex) {
				Crashes.TrackError (ex);
				IsLoading = false;
				fireAlert ("", Localization.Messages.NetworkError);

			}
			// Inputs are cleared after both success and failure, and clearVisaData then signals
			// the view; the selected indexes are left as they are.
			passportNum = "";
			visaNum = "";
			requestedNum = "";
			note = "";
			clearVisaData ();
			return response;
		}

		/// <summary>
		/// Started by the constructor as async void, so the code after the await runs once the list
		/// arrives, which may be after construction ends. On failure decisions keeps its previous
		/// value, null at startup, and a network alert is shown.
		/// </summary>
		private async void configureDecisions ()
		{
			try {
				IsLoading = true;
                decisions = await EmployeeServiceHelper.sharedHelper().GetEFormsDecisions();
                IsLoading = false;
				decisionsDataChangedEvent ();
			} catch (Exception ex) {
				Crashes.TrackError (ex);
				IsLoading = false;
				fireAlert ("", Localization.Messages.NetworkError);

			}
		}
		/// <summary>
		/// Fills the picker lists in the order whose positions become server codes, so reordering
		/// an Add changes what is sent. The default times keep outTime later than inTime and both
		/// non-zero, so requestPermission's time checks pass if they are left untouched.
		/// </summary>
		public EFormsViewModel ()
		{
			configureDecisions ();
			issueOrCancel = new List<string> ();
			durationOfVisa = new List<string> ();
			paymentOfFees = new List<string> ();
			proganjz = new List<string> ();
			permissionTypes = new List<string> ();
			issueOrCancel.Add (LocalEFormsViewModel.MakeVisa);
			issueOrCancel.Add (LocalEFormsViewModel.CancelVisa);
			durationOfVisa.Add (LocalEFormsViewModel.day15);
			durationOfVisa.Add (LocalEFormsViewModel.day30);
			durationOfVisa.Add (LocalEFormsViewModel.day60);
			durationOfVisa.Add (LocalEFormsViewModel.day90);
			durationOfVisa.Add (LocalEFormsViewModel.day120);
			durationOfVisa.Add (LocalEFormsViewModel.day150);
			durationOfVisa.Add (LocalEFormsViewModel.day180);
			paymentOfFees.Add (Messages1.Yes);
			paymentOfFees.Add (Messages1.No);
			proganjz.Add (LocalEFormsViewModel.vacation);
			proganjz.Add (LocalEFormsViewModel.confrances);
			proganjz.Add (LocalEFormsViewModel.assign);
			proganjz.Add (LocalEFormsViewModel.workshops);
			permissionTypes.Add (LocalEFormsViewModel.excusemorning);
			permissionTypes.Add (LocalEFormsViewModel.duringexcuse);
			permissionTypes.Add (LocalEFormsViewModel.lateexcuse);
			selectedDecisionIndex = -1;
			selectedDurationOfVisaIndex = -1;
			selectedIssueOrCancelIndex = -1;
			selectedPaymentOfFeesIndex = -1;
			selectedProganjzIndex = -1;
			selectedPermissionTypeIndex = -1;
			inTime = new TimeSpan (8, 0, 0);
			outTime = new TimeSpan (9, 0, 0);
			expiryPassportDate = DateTime.Now;

		}

		/// <summary>
		/// Index into permissionTypes; position 2 (lateexcuse) is exempt from the inTime check.
		/// </summary>
		public int selectedPermissionTypeIndex { get; set; }
		List<string> _permissionTypes;
		public List<string> permissionTypes {
			get { return _permissionTypes; }
			set { SetProperty (ref _permissionTypes, value); }
		}
		string _permissionNote;
		public string permissionNote {
			get { return _permissionNote; }
			set { SetProperty (ref _permissionNote, value); }
		}
		string _permissionDay; 
		public string permissionDay {
			get => _permissionDay;
			set => SetProperty (ref _permissionDay, value);
		}
		string _permissionMonth; 
		public string permissionMonth {
			get => _permissionMonth;
			set => SetProperty (ref _permissionMonth, value);
		}
		string _permissionYear; 
		public string permissionYear {
			get => _permissionYear;
			set => SetProperty (ref _permissionYear, value);
		}
		TimeSpan _inTime;
		public TimeSpan inTime {
			get { return _inTime; }
			set { SetProperty (ref _inTime, value); }
		}
		TimeSpan _outTime; 
		public TimeSpan outTime {
			get => _outTime;
			set => SetProperty (ref _outTime, value);
		}
		/// <summary>
		/// Reports only the first failed check. Entries are cleared only after a reply arrives, so
		/// they remain after a network error.
		/// </summary>
		public async void requestPermission ()
		{
			if (selectedPermissionTypeIndex == -1){
				fireAlert (Messages.Error, LocalEFormsViewModel.EntType);
				return;
            }
            // A zero TimeSpan (00:00) has hash code 0, so this rejects a midnight inTime unless
            // the third permission type is chosen.
            if (inTime.GetHashCode() == 0 && selectedPermissionTypeIndex != 2) {
                fireAlert (Messages.Error, LocalEFormsViewModel.EntReturn);
                return;
			}
			if (outTime.GetHashCode() == 0) {
                fireAlert (Messages.Error, LocalEFormsViewModel.EntExit);
                return;
			}
			if (permissionDay == null || permissionDay.Length == 0) {
				fireAlert (Messages.Error, LocalEFormsViewModel.EntDay);
                return;
			}
			// The digit check runs first, then a parsed range of 1 to 30. "07" passes as 7, while
			// "31" and "1a" are rejected, as is a digit run too long for int, which fails
			// TryParse.
			if (!IsDigitsOnly (permissionDay) || !int.TryParse (permissionDay, out int dayValue) || dayValue < 1 || dayValue > 30) {
				fireAlert (Messages.Error, LocalEFormsViewModel.RevDay);
				return;
			}
			if (permissionMonth == null || permissionMonth.Length == 0) {
                fireAlert (Messages.Error, LocalEFormsViewModel.EntMonth);
                return;
			}
			// Same pattern as the day check, with a range of 1 to 12.
			if (!IsDigitsOnly (permissionMonth) || !int.TryParse (permissionMonth, out int monthValue) || monthValue < 1 || monthValue > 12) {
				fireAlert (Messages.Error, LocalEFormsViewModel.RevMonth);
				return;
			}
			if (permissionYear == null || permissionYear.Length == 0) {
                fireAlert (Messages.Error, LocalEFormsViewModel.EntYear);
                return;
			}
			// The year has a lower bound of 1436 and no upper bound.
			if (!IsDigitsOnly (permissionYear) || !int.TryParse (permissionYear, out int yearValue) || yearValue < 1436) {
				fireAlert (Messages.Error, LocalEFormsViewModel.RevYear);
				return;
            }
            // TimeSpan.CompareTo returns 1 only when outTime is later, so equal times fail: 08:00
            // to 09:00 passes, but 09:00 to 09:00 does not.
            if (outTime.CompareTo(inTime) != 1)
            {
                fireAlert ("", LocalEFormsViewModel.ReturnNExit);
                return;
            }

            Analytics.TrackEvent ("Eforms-View-RequestPermission-Action");

			//Convert time to string
			var inTimeString = new DateTime (inTime.Ticks).ToString ("HH:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture);
			// Each TimeSpan becomes a time of day on DateTime's minimum date and is formatted as
			// 24-hour time with an invariant AM/PM marker, so 14:30 is sent as "14:30:00 PM".
			var outTimeString = new DateTime (outTime.Ticks).ToString ("HH:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture);
			// Built from the text as typed, without padding: year 1440, month 3 and day 7 give
			// "1440/3/7".
			string date = permissionYear + "/" + permissionMonth + "/" + permissionDay;
           
            //Send the request to the server
            try {
				IsLoading = true;
                // The permission type goes out one-based, so the third type is sent as "3".
                string response = await EmployeeServiceHelper.sharedHelper().RequestPermission((selectedPermissionTypeIndex + 1).ToString(), date, inTimeString, outTimeString, permissionNote);
				IsLoading = false;
				fireAlert ("", response);
				clearPermissionData ();
				permissionDay = "";
				permissionMonth = "";
				permissionYear = "";
			} catch (Exception ex) {
				Crashes.TrackError (ex);
				IsLoading = false;
				fireAlert ("", Localization.Messages.NetworkError);

			}
		}
		/// <summary>
		/// Replaced by getHistory on each successful fetch.
		/// </summary>
		List<Table> _history;
		public List<Table> history {
			get { return _history; }
			set { SetProperty (ref _history, value); }
		}
		public event DataChanged decisionsDataChangedEvent;
		public event DataChanged clearPermissionData;
		public event DataChanged clearVisaData;
		public event DataChanged historyDataChanged;
		/// <summary>
		/// historyDataChanged fires on success and on failure, so the view refreshes either way;
		/// after a failure, history keeps its previous value.
		/// </summary>
		public async void getHistory ()
		{
			try {
				IsLoading = true;
				history = await EmployeeServiceHelper.sharedHelper ().GetRequestHistory ();
				historyDataChanged ();
				IsLoading = false;
			} catch (Exception ex) {
				Crashes.TrackError (ex);
				historyDataChanged ();
				IsLoading = false;
				fireAlert ("", Localization.Messages.NetworkError);

			}
		}
	}
}
