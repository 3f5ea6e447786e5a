/*
 * Backs an employee details screen that shows one personal record and one work record, switches
 * between a read layout and an edit layout, and saves edits through EmployeeServ. The constructor
 * starts both loads through GetEmployeeInfo, which starts getpersonalInfo and getworkInfo without
 * awaiting them, so each list fills in when its service call returns. A list the service returns
 * empty or null is replaced by a single blank record, so the save code finds an element 0 after a
 * completed load. EditPersonalCommand and DoneCommand set the same visibility flags in opposite
 * directions. DoneCommand runs EditpersonalInfo before EditWorkInfo, and the work save reports
 * success only after a personal save has succeeded, through the shared ConfirmEditWorkAndPersonal
 * flag.
 */
using CytaRex.Localization;
using CytaRex.Models.Employee;
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using CytaRex.Views.Employee;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace CytaRex.ViewModels.Employee
{
    /// <summary>
    /// Every bindable property below raises OnPropertyChanged with its own name on each set, even
    /// when the value is unchanged, so bound views refresh each time.
    /// </summary>
    class EmployeeInfoViewModel : BaseViewModel
    {
        /// <summary>
        /// Server data is held as a list, but only the first element is read or edited anywhere in
        /// this class.
        /// </summary>
        private List<EmployeeInfoModel> _workInfo;
        public List<EmployeeInfoModel> workInfo
        {
            get { return _workInfo; }
            set { _workInfo = value; OnPropertyChanged("workInfo"); }
        }

        private List<EmployeeInfoModel> _personalInfo;
        public List<EmployeeInfoModel> personalInfo
        {
            get { return _personalInfo; }
            set { _personalInfo = value; OnPropertyChanged("personalInfo"); }
        }

        /// <summary>
        /// Used by DoneCommand as a per-section result: it is set true before saving and flipped to
        /// false when the personal save returns false.
        /// </summary>
        private bool _IsEnabledPersonal;
        public bool IsEnabledPersonal
        {
            get { return _IsEnabledPersonal; }
            set { _IsEnabledPersonal = value; OnPropertyChanged("IsEnabledPersonal"); }
        }

        /// <summary>
        /// Set to true by EditpersonalInfo after a successful save and read by EditWorkInfo to
        /// choose its alert; nothing in this class sets it back to false.
        /// </summary>
        private bool ConfirmEditWorkAndPersonal;

        /// <summary>
        /// The work-section counterpart of IsEnabledPersonal, flipped to false by DoneCommand when
        /// EditWorkInfo returns false.
        /// </summary>
        private bool _IsEnabledWork;
        public bool IsEnabledWork
        {
            get { return _IsEnabledWork; }
            set { _IsEnabledWork = value; OnPropertyChanged("IsEnabledWork"); }
        }

        /// <summary>
        /// Busy flag shared by all load and save methods. The validation exits in the two save
        /// methods return with it still set, and DoneCommand clears it at the end of its run.
        /// </summary>
        private bool _LoadingFrameVisable;
        public bool LoadingFrameVisable
        {
            get { return _LoadingFrameVisable; }
            set { _LoadingFrameVisable = value; OnPropertyChanged("LoadingFrameVisable"); }
        }

        /// <summary>
        /// The edit-mode flags (EditPersonalListVisible, EditWorkListVisible, DoneBtnVisible) are
        /// set opposite to the read-mode flags (PersonalDataVisible, workInfoListVisible,
        /// EditPersonalVisible). EditPersonalCommand and DoneCommand each set all six.
        /// </summary>
        private bool _EditPersonalListVisible;
        public bool EditPersonalListVisible
        {
            get { return _EditPersonalListVisible; }
            set { _EditPersonalListVisible = value; OnPropertyChanged("EditPersonalListVisible"); }
        }

        private bool _EditWorkListVisible;
        public bool EditWorkListVisible
        {
            get { return _EditWorkListVisible; }
            set { _EditWorkListVisible = value; OnPropertyChanged("EditWorkListVisible"); }
        }

        private bool _PersonalDataVisible;
        public bool PersonalDataVisible
        {
            get { return _PersonalDataVisible; }
            set { _PersonalDataVisible = value; OnPropertyChanged("PersonalDataVisible"); }
        }

        private bool _workInfoListVisible;
        public bool workInfoListVisible
        {
            get { return _workInfoListVisible; }
            set { _workInfoListVisible = value; OnPropertyChanged("workInfoListVisible"); }
        }

        private bool _EditPersonalVisible;
        public bool EditPersonalVisible
        {
            get { return _EditPersonalVisible; }
            set { _EditPersonalVisible = value; OnPropertyChanged("EditPersonalVisible"); }
        }

        public ICommand DoneBtnCommand { get; set; }
        private bool _DoneBtnVisible;
        public bool DoneBtnVisible
        {
            get { return _DoneBtnVisible; }
            set { _DoneBtnVisible = value; OnPropertyChanged("DoneBtnVisible"); }
        }

        public ICommand EditPersonalBtnCommand { get; set; }

        public EmployeeInfoViewModel()
        {
            try
            {
                // Starts in read mode with both edit lists hidden; DoneBtnVisible keeps its
                // default of false.
                PersonalDataVisible = true;
                workInfoListVisible = true;
                EditPersonalVisible = true;

                LoadingFrameVisable = true;


                EditPersonalListVisible = false;
                EditWorkListVisible = false;

                GetEmployeeInfo();

                // GetEmployeeInfo returns before the service calls complete, so this line runs
                // while the loads may still be in progress; the loaders set and clear the flag
                // again themselves.
                LoadingFrameVisable = false;

                EditPersonalBtnCommand = new Command(EditPersonalCommand);
                DoneBtnCommand = new Command(DoneCommand);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Both loaders are async void, so they run concurrently and this method returns once each
        /// has reached its first await. This catch sees only exceptions thrown before that point;
        /// later failures are handled inside each loader.
        /// </summary>
        public void GetEmployeeInfo()
        {
            try
            {
                LoadingFrameVisable = true;

                getpersonalInfo();
                getworkInfo();

                LoadingFrameVisable = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                LoadingFrameVisable = false;
            }
        }

        /// <summary>
        /// Replaces personalInfo with the service result, or with a one-item placeholder when the
        /// result is null or empty. Either assignment raises the property change that redraws the
        /// bound views.
        /// </summary>
        private async void getpersonalInfo()
        {
            try
            {
                LoadingFrameVisable = true;
                personalInfo = await EmployeeServ.sharedHelper().GetPersonalInfo();

                if (personalInfo == null || personalInfo.Count == 0)
                {
                    // CITY is set to a single space rather than left null, which the save path
                    // trims to an empty string.
                    personalInfo = new List<EmployeeInfoModel>() { new EmployeeInfoModel() { CITY = " " } };
                }

                LoadingFrameVisable = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                LoadingFrameVisable = false;
            }
        }

        private async void getworkInfo()
        {
            try
            {
                LoadingFrameVisable = true;
                workInfo = await EmployeeServ.sharedHelper().GetWorkInfo();

                if (workInfo == null || workInfo.Count == 0)
                {
                    // WORKPHONE is a single space, so it passes the empty check in EditWorkInfo.
                    // Trimmed, it becomes "", which the digit pattern there rejects with the
                    // incorrect-number alert.
                    workInfo = new List<EmployeeInfoModel>() { new EmployeeInfoModel() { WORKPHONE = " " } };
                }

                LoadingFrameVisable = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                LoadingFrameVisable = false;
            }
        }

        /// <summary>
        /// Checks the first personal record in the order phone, mobile, email. It shows a localized
        /// alert and returns false at the first failure; otherwise it sends the trimmed fields and
        /// returns the service result. A null or empty personalInfo throws on the index and lands
        /// in the outer catch, which returns false.
        /// </summary>
        public async Task<bool> EditpersonalInfo()
        {
            try
            {
                LoadingFrameVisable = true;
                if (string.IsNullOrEmpty(personalInfo[0].PHONENO))
                {
                    await Application.Current.MainPage.DisplayAlert("Error", Localization.Employee.LocalEmployeeInfo.AlertRequiredPhone, "Ok");
                    return false;
                }
                // The trimmed phone must be exactly ten characters: "01", one digit from 1 to 7,
                // then seven digits. For example, "0121234567" passes and "0181234567" fails on
                // its third digit.
                Match MatchPhone = Regex.Match(personalInfo[0].PHONENO.Trim(), "^01[1-7]\\d{7}$");
                if (!MatchPhone.Success)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", Localization.Employee.LocalEmployeeInfo.AlertIncorrectPhone, "Ok");
                    return false;
                }
                if (string.IsNullOrEmpty(personalInfo[0].MOBILENO))
                {
                    await Application.Current.MainPage.DisplayAlert("Error", Localization.Employee.LocalEmployeeInfo.AlertRequiredMobile, "Ok");
                    return false;
                }
                // The trimmed mobile must be "05" followed by eight digits, ten characters in all,
                // e.g. "0512345678".
                Match MatchMobileNumber = Regex.Match(personalInfo[0].MOBILENO.Trim(), "^05\\d{8}$");
                if (!MatchMobileNumber.Success)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", Localization.Employee.LocalEmployeeInfo.AlertIncorrectMobile, "Ok");
                    return false;
                }
                if (string.IsNullOrEmpty(personalInfo[0].ALTEMAIL))
                {
                    await Application.Current.MainPage.DisplayAlert("Error", Localization.Employee.LocalEmployeeInfo.AlertRequiredEmail, "Ok");
                    return false;
                }
                Match MatchPersonalEmail = Regex.Match(personalInfo[0].ALTEMAIL.Trim(), "^([\\w\\.\\-]+)@([\\w\\-]+)((\\.(\\w){2,})+)$");
                if (!MatchPersonalEmail.Success)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", Localization.Employee.LocalEmployeeInfo.AlertIncorrectEmail, "Ok");
                    return false;
                }
                LoadingFrameVisable = false;
                try
                {
                    LoadingFrameVisable = true;
                    // City, neighbourhood and street may be empty and are sent as "".
                    bool response = await EmployeeServ.sharedHelper().EditPersonalInfo(
                        string.IsNullOrEmpty(personalInfo[0].CITY) ? "" : personalInfo[0].CITY.Trim(),
                        string.IsNullOrEmpty(personalInfo[0].NEIGHBORHOOD) ? "" : personalInfo[0].NEIGHBORHOOD.Trim(),
                        string.IsNullOrEmpty(personalInfo[0].STREET) ? "" : personalInfo[0].STREET.Trim(),
                        personalInfo[0].PHONENO.Trim(),
                        personalInfo[0].MOBILENO.Trim(),
                        personalInfo[0].ALTEMAIL.Trim());
                    LoadingFrameVisable = false;
                    if (response)
                    {
                        // Setting the shared flag here is what lets a following EditWorkInfo show
                        // its confirmation alert. A false response returns false without an alert.
                        ConfirmEditWorkAndPersonal = true;
                        return ConfirmEditWorkAndPersonal;
                    }
                    else
                    {
                        return false;
                    }

                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                    LoadingFrameVisable = false;
                    return false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }
        }

        /// <summary>
        /// Follows the same pattern as EditpersonalInfo for the first work record: it checks the
        /// work phone, then the email, and alerts and returns false at the first failure. After
        /// that it calls EditWordInfo with WORKPHONE and EMAIL as they are, without trimming.
        /// </summary>
        public async Task<bool> EditWorkInfo()
        {
            try
            {
                LoadingFrameVisable = true;
                if (string.IsNullOrEmpty(workInfo[0].WORKPHONE))
                {
                    await Application.Current.MainPage.DisplayAlert("Error", Localization.Employee.LocalEmployeeInfo.AlertٌRequiredWorkPhoneNo, "Ok");
                    return false;
                }

                // The pattern is anchored only at the end, so it requires just that the trimmed
                // value end in one or more digits. "ext 123" passes and "123 ext" fails.
                Match MatchWorkPhone = Regex.Match(workInfo[0].WORKPHONE.Trim(), "[0-9]+$");
                if (!MatchWorkPhone.Success)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", Localization.Employee.LocalEmployeeInfo.AlertIncorrectWorkPhoneNo, "Ok");
                    return false;
                }

                // The null-conditional makes a null EMAIL count as missing, and Trim makes an
                // all-space EMAIL count as missing too.
                if (string.IsNullOrEmpty(workInfo[0].EMAIL?.Trim()))
                {
                    await Application.Current.MainPage.DisplayAlert("Error", Localization.Employee.LocalEmployeeInfo.AlertRequiredEmail, "Ok");
                    return false;
                }
                Match MatchWorkEmail = Regex.Match(workInfo[0].EMAIL.Trim(), "^([\\w\\.\\-]+)@([\\w\\-]+)((\\.(\\w){2,})+)$");
                if (!MatchWorkEmail.Success)
                {
                    await Application.Current.MainPage.DisplayAlert("Error", Localization.Employee.LocalEmployeeInfo.AlertIncorrectEmail, "Ok");
                    return false;
                }
                LoadingFrameVisable = false;
                try
                {
                    LoadingFrameVisable = true;
                    
                    bool response = await EmployeeServ.sharedHelper().EditWordInfo(workInfo[0].WORKPHONE, workInfo[0].EMAIL);
                    LoadingFrameVisable = false;
                    // Success needs both this save and an earlier successful personal save. Any
                    // other outcome shows the network message and returns false, including when
                    // this save succeeded but ConfirmEditWorkAndPersonal is still false.
                    if (response && ConfirmEditWorkAndPersonal)
                    {
                        await Application.Current.MainPage.DisplayAlert("", Localization.Employee.LocalEmployeeInfo.AlertUpdateDataComfirm, "Ok");
                        return true;
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("", Localization.Messages.LBLNoNet, "Ok");
                        return false;
                    }
                    
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                    LoadingFrameVisable = false;
                    return false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }
        }

        /// <summary>
        /// Switches both sections to edit mode at once and shows the Done button. DoneCommand calls
        /// it again to return to edit mode after a failed check or save.
        /// </summary>
        void EditPersonalCommand()
        {
            try
            {
                EditPersonalListVisible = true;
                EditWorkListVisible = true;

                PersonalDataVisible = false;
                workInfoListVisible = false;
                EditPersonalVisible = false;

                DoneBtnVisible = true;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        /// <summary>
        /// Returns the screen to read mode, saves personal details and then work details, and
        /// finally reloads from the service. A failed check or save returns the screen to edit mode.
        /// </summary>
        async void DoneCommand()
        {
            try
            {
                LoadingFrameVisable = true;

                EditPersonalListVisible = false;
                EditWorkListVisible = false;

                PersonalDataVisible = true;
                workInfoListVisible = true;
                EditPersonalVisible = true;

                DoneBtnVisible = false;

                // Both flags start true on each run, and each is flipped to false when its
                // section's save fails. The check after both saves reads them to choose between
                // staying in edit mode and reloading.
                IsEnabledPersonal = true;
                IsEnabledWork = true;

                if (IsEnabledPersonal)
                {
                    bool response = await EditpersonalInfo();
                    if (!response)
                    {
                        IsEnabledPersonal = !IsEnabledPersonal;
                    }

                    // The tracking event is sent after the save attempt, whether or not the save
                    // succeeded.
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EmployeeInfo-View-EditPersonalInfo-Action");
                }
                else
                {
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EmployeeInfo-View-SavePersonalInfo-Action");
                }

                if (IsEnabledWork)
                {
                    // The work save runs even when the personal save failed. Its success alert
                    // then depends on ConfirmEditWorkAndPersonal having been set by an earlier
                    // successful personal save.
                    bool response = await EditWorkInfo();
                    if (!response)
                    {
                        IsEnabledWork = !IsEnabledWork;
                    }

                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EmployeeInfo-View-EditWorkInfo-Action");
                }
                else
                {
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EmployeeInfo-View-SaveWorkInfo-Action");
                }

                if (!IsEnabledPersonal || !IsEnabledWork)
                {
                    // Keep the user's entries and stay in edit mode.
                    EditPersonalCommand();
                    LoadingFrameVisable = false;
                    return;
                }

                // Runs only when both saves succeeded, and replaces the edited lists with fresh
                // service data.
                GetEmployeeInfo();
                LoadingFrameVisable = false;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                LoadingFrameVisable = false;
            }
        }
    }
}
