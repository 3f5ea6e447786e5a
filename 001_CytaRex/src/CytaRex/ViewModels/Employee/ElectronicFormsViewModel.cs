/*
 * Drives an electronic-forms screen with two views: a permission request form and a follow-up list
 * of past requests. The form takes a request type from a picker index, a date typed as year, month
 * and day, in and out times, and a note. The picker index presets and locks the time fields
 * through IsenableTime. SendPermission runs that again, checks the times and date, sends the
 * request through the employee service and shows the message it returns. getHistory switches to
 * the follow-up view and loads the history; Permission switches back.
 */
namespace CytaRex.ViewModels.Employee
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Windows.Input;
    using CytaRex.Models.Employee;
    using CytaRex.Services.Common;
    using CytaRex.Services.Employee;
    using CytaRex.Views.Employee;
    using Microsoft.AppCenter.Analytics;
    using Xamarin.Forms;

    internal class ElectronicFormsViewModel : BaseViewModel
    {
        /// <summary>
        /// The times are text in "H:mm" or "HH:mm" form. SendPermission parses outTimeString into b
        /// and inTimeString into a.
        /// </summary>
        public string outTimeString { get; set; }

        public string inTimeString { get; set; }

        private int _PickerIndex;

        /// <summary>
        /// The setter acts only on a real change, so assigning the same index does not rerun
        /// IsenableTime. The initial 0 never passes through here, which is why SendPermission calls
        /// IsenableTime itself.
        /// </summary>
        public int PickerIndex
        {
            get => this._PickerIndex;
            set
            {
                if (this._PickerIndex != value)
                {
                    this._PickerIndex = value;
                    OnPropertyChanged("PickerIndex");
                    IsenableTime();
                }
            }
        }

        private string _Note;

        public string Note
        {
            get => this._Note;
            set
            {
                this._Note = value;
                this.OnPropertyChanged("Note");
            }
        }

        private List<PermissionUserModel> _History;

        public List<PermissionUserModel> History
        {
            get => this._History;
            set => this.SetProperty(ref this._History, value);
        }

        private bool _Permissionlist;

        public bool Permissionlist
        {
            get => this._Permissionlist;
            set
            {
                this._Permissionlist = value;
                this.OnPropertyChanged("Permissionlist");
            }
        }

        private bool _IsLoading;

        public bool IsLoading
        {
            get => this._IsLoading;
            set
            {
                this._IsLoading = value;
                this.OnPropertyChanged("IsLoading");
            }
        }

        private bool _FollowList;

        public bool FollowList
        {
            get => this._FollowList;
            set
            {
                this._FollowList = value;
                this.OnPropertyChanged("FollowList");
            }
        }

        private Style _PermissionBtnStyle;

        public Style PermissionBtnStyle
        {
            get => this._PermissionBtnStyle;
            set
            {
                this._PermissionBtnStyle = value;
                this.OnPropertyChanged("PermissionBtnStyle");
            }
        }

        private Style _VisasBtnStyle;

        public Style VisasBtnStyle
        {
            get => this._VisasBtnStyle;
            set
            {
                this._VisasBtnStyle = value;
                this.OnPropertyChanged("VisasBtnStyle");
            }
        }

        private Style _FollowBtnStyle;

        public Style FollowBtnStyle
        {
            get => this._FollowBtnStyle;
            set
            {
                this._FollowBtnStyle = value;
                this.OnPropertyChanged("FollowBtnStyle");
            }
        }

        /// <summary>
        /// Each read builds a new Command that calls SendPermission.
        /// </summary>
        public ICommand Send
        {
            get
            {
                try
                {
                    return new Command(() => { this.SendPermission(); });
                }
                catch (Exception e)
                {
                    ExceptionHandler.ExcCatch(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// These are the date parts typed by the user. SendPermission joins them as year/month/day,
        /// for example "1445/3/7".
        /// </summary>
        public string month { get; set; }

        public string day { get; set; }

        public string year { get; set; }

        public ICommand ButPermissionCommand { get; set; }

        public ICommand ButVisasCommand { get; set; }

        public ICommand ButFollowCommand { get; set; }

        /// <summary>
        /// Starts as false, with IsEnableTo true, which matches what IsenableTime sets for the
        /// initial picker index 0.
        /// </summary>
        private bool _IsEnableFrom;

        public bool IsEnableFrom
        {
            get => this._IsEnableFrom;
            set
            {
                this._IsEnableFrom = value;
                OnPropertyChanged("IsEnableFrom");
            }
        }

        private bool _IsEnableTo = true;

        public bool IsEnableTo
        {
            get => this._IsEnableTo;
            set
            {
                this._IsEnableTo = value;
                OnPropertyChanged("IsEnableTo");
            }
        }

        /// <summary>
        /// Opens on the permission form, with the permission button selected.
        /// </summary>
        public ElectronicFormsViewModel()
        {
            try
            {
                this.Permissionlist = true;
                this.FollowList = false;
                PermissionBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["PrimaryButton"];
                FollowBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["WhiteButton"];
                this.ButPermissionCommand = new Command(this.Permission);
                this.ButFollowCommand = new Command(this.getHistory);
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        private void Permission()
        {
            try
            {
                PermissionBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["PrimaryButton"];
                FollowBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["WhiteButton"];
                this.FollowList = false;
                this.Permissionlist = true;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        /// <summary>
        /// Switches to the follow-up view without loading anything. getHistory makes the same
        /// switch and also fetches the history.
        /// </summary>
        private void Follow()
        {
            try
            {
                PermissionBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["WhiteButton"];
                FollowBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["PrimaryButton"];
                this.FollowList = true;
                this.Permissionlist = false;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        /// <summary>
        /// Index 0 locks the From field and sets outTimeString to 08:00. Index 2 locks the To field
        /// and sets inTimeString to 14:30. Any other index unlocks both and keeps the typed times.
        /// Each run overwrites the preset time, whatever was typed before.
        /// </summary>
        public void IsenableTime()
        {
            if (PickerIndex == 0)
            {
                IsEnableFrom = false;
                IsEnableTo = true;
                outTimeString = "08:00";
            }
            else if (PickerIndex == 2)
            {
                IsEnableTo = false;
                IsEnableFrom = true;
                inTimeString = "14:30";
            }
            else
            {
                IsEnableFrom = true;
                IsEnableTo = true;
            }
        }

        /// <summary>
        /// Checks in order: both times present (otherwise it returns silently), both matching the
        /// time pattern, no date part equal to "0", none null, a year of at least 1443, and for
        /// picker index 1 an out time no later than the in time. Each failure after the pattern
        /// check shows an alert and resets IsLoading.
        /// </summary>
        public async void SendPermission()
        {
            try
            {
                Analytics.TrackEvent("Eforms-View-Open Request Permission");
                // Accepts hours 0–23 with one or two digits and minutes 00–59. So "8:05" and
                // "08:05" pass, while "24:00" and "8:5" fail.
                Regex regex = new Regex(@"^([0-9]|0[0-9]|1[0-9]|2[0-3]):[0-5][0-9]$");
                // Applies the presets again, so index 0 or 2 always sends its fixed time.
                IsenableTime();
                if (inTimeString != null && outTimeString != null)
                {
                    if (regex.IsMatch(inTimeString) && regex.IsMatch(outTimeString))
                    {
                        // Text that matched the pattern parses as a time of day. For example,
                        // "8:05" becomes 08:05:00, which is the form that a.ToString() and
                        // b.ToString() send.
                        TimeSpan b = TimeSpan.Parse(outTimeString);
                        TimeSpan a = TimeSpan.Parse(inTimeString);

                        this.IsLoading = true;
                        // Only the exact text "0" matches here. A non-numeric year reaches
                        // int.Parse below and throws; the catch reports it and clears IsLoading.
                        if (year == "0" || month == "0" || day == "0")
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(" ", $" الرجاء التأكد من ادخال التاريخ ", "OK");
                            this.IsLoading = false;
                            return;
                        }
                        if (year == null || month == null || day == null)
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(" ", $" الرجاء ادخال القيم الفارغة ", "OK");
                            this.IsLoading = false;
                            return;
                        }
                        // The year is compared as a number, so "1443" passes and "1442" fails.
                        if (int.Parse(year) < 1443)
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(" ", $"  الرجاء التأكد من تاريخ الإستئذان  ", "OK");
                            this.IsLoading = false;
                            return;
                        }

                        // Only picker index 1 checks the order of the times. Out 10:00 with in
                        // 09:00 gives b > a and is rejected; equal times pass.
                        if (PickerIndex == 1 && b > a)
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(" ", $"  الرجاء التأكد من الوقت  ", "OK");
                            this.IsLoading = false;
                            return;
                        }
                        else
                        {
                            string date = year + "/" + month + "/" + day;
                            // The service receives the type as PickerIndex + 1, so index 0 sends
                            // "1", followed by the date, in time a, out time b and the note. Its
                            // returned text is shown as it is.
                            string msg = await EmployeeServ.sharedHelper().RequestPermission((PickerIndex + 1).ToString(), date, a.ToString(), b.ToString(), Note);

                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(" ", msg, "OK");
                            this.IsLoading = false;
                        }
                    }
                    else
                    {
                        // Shown when either time fails the pattern. IsLoading has not been set
                        // yet, so nothing needs resetting.
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(" ", $"الرجاء التأكد من ادخال الوقت بالشكل الصحيح 00:00", "OK");
                    }
                }


            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                this.IsLoading = false;
            }
        }

        /// <summary>
        /// Switches to the follow-up view before the request, so the view changes at once. History
        /// is replaced through SetProperty when the result arrives, and keeps its old value if the
        /// request throws.
        /// </summary>
        public async void getHistory()
        {
            try
            {
                Analytics.TrackEvent("Eforms-View-Open Follow up");
                PermissionBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["WhiteButton"];
                FollowBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["PrimaryButton"];
                this.FollowList = true;
                this.Permissionlist = false;
                this.History = await EmployeeServ.sharedHelper().GetRequestHistory();
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }
    }
}
