/*
 * Backs a vacation screen with three tabs: a request form, the history of requests and the
 * requests still in process. The constructor starts both list loads at once. Each load updates the
 * no-result label only if its tab is already selected, and selectTab covers a tab chosen later.
 * requestVacation checks the day, month, year and period fields, pads day and month, and sends the
 * date and period to the employee services helper. Results and errors reach the view through
 * fireAlert and showNoResultLabel.
 */
using System;
using System.Collections.Generic;
using CytaRex.Localization;
using CytaRex.Localization.Employee;
using PELDADOR.Helpers;
using CytaRex.Views;
using System.Windows.Input;
using PELDADOR.Models;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;

namespace CytaRex.ViewModels
{
    public class VacationsViewModel : BaseViewModel
    {

		public delegate void FireAlert(string title, string alert);
		public event FireAlert fireAlert;
		public delegate void showNoResultLabelEvent(bool enabled);
		public event showNoResultLabelEvent showNoResultLabel;
		public TabType selectedTab { get; set; }
		private bool _IsLoading;
		/// <summary>
		/// Hides the base IsLoading with its own backing field. Code that reaches this object
		/// through its BaseViewModel type sees the base property instead.
		/// </summary>
		public new bool IsLoading
		{
			get { return _IsLoading; }
			set
			{
				SetProperty(ref _IsLoading, value);
			}
		}

		private ICommand _requestCommand;
		private string _requestStartDate;
		private string _requestPeriod;
		private string _requestday;
		private string _requestMonth;
		private string _requestyear;
		private List<Table> _historyList;
		private List<Table> _underProgressList;



		public VacationsViewModel()
		{
			this.selectedTab = TabType.TabRequestType;
			getHistoryList();
			getUnderProgressList();
		}
		public ICommand requestCommand
		{
			get
			{
				return _requestCommand;
			}
			set
			{
				SetProperty(ref _requestCommand, value);
			}
		}
		public string requestPeriod
		{
			get
			{
				return _requestPeriod;
			}
			set
			{
				SetProperty(ref _requestPeriod, value);
			}
		}
		public string requestday
		{
			get
			{
				return _requestday;
			}
			set
			{
				SetProperty(ref _requestday, value);
			}
		}
		public string requestMonth
		{
			get
			{
				return _requestMonth;
			}
			set
			{
				SetProperty(ref _requestMonth, value);
			}
		}
		public string requestyear
		{
			get
			{
				return _requestyear;
			}
			set
			{
				SetProperty(ref _requestyear, value);
			}
		}
		public string requestStartDate
		{
			get
			{
				return _requestStartDate;
			}
			set
			{
				SetProperty(ref _requestStartDate, value);
			}
		}

		public async void requestVacation()
		{
			try
			{
				int num;
				// All four fields must parse as integers. num only serves TryParse, and each value
				// is parsed again below.
				if (int.TryParse(requestday, out num) && int.TryParse(requestMonth, out num) && int.TryParse(requestyear, out num) && int.TryParse(requestPeriod, out num))
				{
					int day = int.Parse(requestday), month = int.Parse(requestMonth), year = int.Parse(requestyear);
					// Rejects a day of 0 or above 31, a month of 0 or above 12 and a year of 0.
					// Each failing check raises its own alert and stops.
					if (day == 0 || day > 31)
					{
						fireAlert(Messages.Error, LocalVacations.AlertIncorrectDay);
						return;
					}
					if (month == 0 || month > 12)
					{
						fireAlert(Messages.Error, LocalVacations.AlertIncorrectMonth);
						return;
					}
					if (year == 0)
					{
						fireAlert(Messages.Error, LocalVacations.AlertIncorrectYear);
						return;
					}
					//In case of requestday = 1 => String = "1"
					//Need To be = "01"
					Analytics.TrackEvent("Vacations-View-Request-Action");
					// Pads in place, so the bound fields then show the padded text. A day of "7"
					// and a month of "3" give the date text year + "/03/07".
					requestday = requestday.Length == 1 ? "0" + requestday : requestday;
					requestMonth = requestMonth.Length == 1 ? "0" + requestMonth : requestMonth;
					String tempDate = requestyear + "/" + requestMonth + "/" + requestday;
					IsLoading = true;
					Dictionary<Boolean, String> RequestRes = await EmployeeServiceHelper.sharedHelper().requestVacation(requestPeriod, tempDate);
					IsLoading = false;
					// A false key in the reply carries the error message to show. Any other reply
					// counts as accepted and shows the confirmation.
					if (RequestRes.ContainsKey(false))
					{
						fireAlert(Messages.Error, RequestRes[false]);
						return;
					}
					fireAlert("", LocalVacations.AlertComifrmation);
				}
				else
				{
					fireAlert(Messages.Error, LocalVacations.AlertNumOnly);
				}

			}
			catch (Exception ex)
			{

				Crashes.TrackError(ex);
				IsLoading = false;
				fireAlert("", Messages.NetworkError);
			}
		}
		public List<Table> historyList
		{
			get
			{
				return _historyList;
			}
			set
			{
				SetProperty(ref _historyList, value);
			}
		}
		public async void getHistoryList()
		{
			
			try
			{
				// Both constructor loads share IsLoading, so it goes false as soon as either of
				// them finishes.
				IsLoading = true;
				historyList = await EmployeeServiceHelper.sharedHelper().GetVacationsHistory();
				IsLoading = false;
				// The label is updated only while the history tab is selected, so a reply arriving
				// on another tab leaves it alone.
				if (selectedTab == TabType.TabHistoryType)
				{
					if (historyList == null || historyList.Count == 0)
					{
						showNoResultLabel(true);
					}
					else
					{
						showNoResultLabel(false);
					}
				}

			}
			catch (Exception ex)
			{
				Crashes.TrackError(ex);
				IsLoading = false;
				fireAlert("", Messages.NetworkError);
			}
		}
		public List<Table> underProgressList
		{
			get
			{
				return _underProgressList;
			}
			set
			{
				SetProperty(ref _underProgressList, value);
			}
		}
		public async void getUnderProgressList()
		{
			
			try
			{
				IsLoading = true;
				underProgressList = await EmployeeServiceHelper.sharedHelper().GetVacationsUnderProcess();
				IsLoading = false;
				// Same rule as the history load, for the under-process tab.
				if (selectedTab == TabType.TabUnderProcessType)
				{
					if (underProgressList == null || underProgressList.Count == 0)
					{
						showNoResultLabel(true);
					}
					else
					{
						showNoResultLabel(false);
					}
				}
			}
			catch (Exception ex)
			{
				Crashes.TrackError(ex);
				IsLoading = false;
				fireAlert("", Messages.NetworkError);
			}
		}

		/// <summary>
		/// Text must equal one of the three tab labels exactly, and any other text changes nothing.
		/// Selecting the request tab does not touch the no-result label.
		/// </summary>
		public void selectTab(String Text)
		{
			if (Text == "السابقة")
			{
				selectedTab = TabType.TabHistoryType;
				if (historyList == null || historyList.Count == 0)
				{
					showNoResultLabel(true);
				}
				else
				{
					showNoResultLabel(false);
				}
			}
			else if (Text == "متابعة")
			{
				selectedTab = TabType.TabUnderProcessType;
				if (underProgressList == null || underProgressList.Count == 0)
				{
					showNoResultLabel(true);
				}
				else
				{
					showNoResultLabel(false);
				}
			}
			else if (Text == "طلب اجازة")
			{
				selectedTab = TabType.TabRequestType;
			}
		}
	}
}
