namespace CytaRex.ViewModels.Employee
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using CytaRex.Interfaces;
    using CytaRex.Localization.Employee;
    using CytaRex.Localization;
    using CytaRex.Models.Employee;
    using CytaRex.Services.Common;
    using CytaRex.Services.Employee;
    using Microsoft.AppCenter.Analytics;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    /// <summary>
    /// View model for the circulars and decisions screen: two tabs, each backed by its own list,
    /// plus a date search whose results replace both lists and switch the view to a third, combined
    /// list.
    /// </summary>
    internal class CircularsAndDecisionsViewModel : BaseViewModel
    {
        private string _Day;

        public string Day
        {
            get => this._Day;
            set
            {
                this._Day = value;
                this.OnPropertyChanged("Day");
            }
        }

        private string _Month;

        public string Month
        {
            get => this._Month;
            set
            {
                this._Month = value;
                this.OnPropertyChanged("Month");
            }
        }

        private string _Year;

        public string Year
        {
            get => this._Year;
            set
            {
                this._Year = value;
                this.OnPropertyChanged("Year");
            }
        }

        private List<DecisionsModel> _Decisions;

        public List<DecisionsModel> Decisions
        {
            get => this._Decisions;
            set
            {
                this._Decisions = value;
                this.OnPropertyChanged("Decisions");
            }
        }

        private List<CircularsModel> _Circulars;

        public List<CircularsModel> Circulars
        {
            get => this._Circulars;
            set
            {
                this._Circulars = value;
                this.OnPropertyChanged("Circulars");
            }
        }

        private List<DecisionsModel> _SearchDecisions;

        public List<DecisionsModel> SearchDecisions
        {
            get => this._SearchDecisions;
            set
            {
                this._SearchDecisions = value;
                this.OnPropertyChanged("SearchDecisions");
            }
        }

        private List<CircularsModel> _SearchCirculars;

        public List<CircularsModel> SearchCirculars
        {
            get => this._SearchCirculars;
            set
            {
                this._SearchCirculars = value;
                this.OnPropertyChanged("SearchCirculars");
            }
        }

        private Style _CircularsBtnStyle;

        public Style CircularsBtnStyle
        {
            get => this._CircularsBtnStyle;
            set
            {
                this._CircularsBtnStyle = value;
                this.OnPropertyChanged("CircularsBtnStyle");
            }
        }

        private Style _DecisionsBtnStyle;

        public Style DecisionsBtnStyle
        {
            get => this._DecisionsBtnStyle;
            set
            {
                this._DecisionsBtnStyle = value;
                this.OnPropertyChanged("DecisionsBtnStyle");
            }
        }

        private bool _CircularsList;

        public bool CircularsList
        {
            get => this._CircularsList;
            set
            {
                this._CircularsList = value;
                this.OnPropertyChanged("CircularsList");
            }
        }

        private bool _DecisionsList;

        public bool DecisionsList
        {
            get => this._DecisionsList;
            set
            {
                this._DecisionsList = value;
                this.OnPropertyChanged("DecisionsList");
            }
        }

        private bool _SearchList;

        public bool SearchList
        {
            get => this._SearchList;
            set
            {
                this._SearchList = value;
                this.OnPropertyChanged("SearchList");
            }
        }

        public ICommand CircularBtnCommand { get; set; }

        public ICommand DecisionsBtnCommand { get; set; }

        public ICommand SearchCommand { get; set; }

        public Command CircularsCommand => new Command(sender =>
        {
            var item = sender as CircularsModel;
            this.CircularsFile(item);
        });

        public Command DecisionsCommand => new Command(sender =>
        {
            var item = sender as DecisionsModel;
            this.DecisionsFile(item);
        });

        /// <summary>
        /// Starts on the circulars tab. GetCirculars is not awaited, so IsLoading is set back to
        /// false before the fetch finishes; GetCirculars then sets it true and false again around
        /// its own await.
        /// </summary>
        public CircularsAndDecisionsViewModel()
        {
            try
            {
                this.IsLoading = true;
                this.CircularsBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["PrimaryButton"];
                this.DecisionsBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["WhiteButton"];
                this.CircularsList = true;
                this.DecisionsList = false;
                this.SearchList = false;
                this.CircularBtnCommand = new Command(this.CircularsBtn);
                this.DecisionsBtnCommand = new Command(this.DecisionsBtn);
                this.SearchCommand = new Command(this.Search);
                this.GetCirculars();
                this.IsLoading = false;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                this.IsLoading = false;
            }
        }

        /// <summary>
        /// Downloads a circular's attachment as base64, writes it to the documents folder as
        /// "&lt;t_Serial&gt;.pdf" and opens it. Being async void, it runs fire-and-forget from the
        /// command, and every failure ends in ExceptionHandler.
        /// </summary>
        public async void CircularsFile(CircularsModel circularsModel)
        {
            try
            {
                Analytics.TrackEvent("{ViewCircularsAttachment-Action");

                // "1" selects circulars in the shared download call; DecisionsFile passes "2" for
                // decisions.
                string attachment = await this.DownloadAttachment(circularsModel.t_Serial, "1");
                // A null attachment (DownloadAttachment returns null after its own failure) makes
                // FromBase64String throw, so the catch below handles a failed download a second
                // time.
                byte[] bytes = Convert.FromBase64String(attachment);
                // The file name is the serial alone, so opening the same item again overwrites the
                // earlier copy.
                var fileName = circularsModel.t_Serial + ".pdf";
                var filePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), fileName);
                File.WriteAllBytes(filePath, bytes);
                // On iOS the file is shown through the platform IViewPDF service and the method
                // returns early. Every other platform hands the file to the system viewer through
                // Launcher.
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                    if (filePath.Contains(".pdf"))
                    {
                        await DependencyService.Get<IViewPDF>().ViewPDF(filePath);
                        return;
                    }

                await Launcher.OpenAsync(new OpenFileRequest
                {
                    File = new ReadOnlyFile(filePath)
                });
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        /// <summary>
        /// Same flow as CircularsFile for decisions, keyed by g_Serial with type "2"; a change to
        /// one method likely needs the same change in the other.
        /// </summary>
        public async void DecisionsFile(DecisionsModel decisionsModel)
        {
            try
            {
                Analytics.TrackEvent("{ViewDecisionsAttachment-Action");

                var attachment = await this.DownloadAttachment(decisionsModel.g_Serial, "2");
                byte[] bytes = Convert.FromBase64String(attachment);
                var fileName = decisionsModel.g_Serial + ".pdf";
                var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), fileName);
                File.WriteAllBytes(filePath, bytes);
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                    if (filePath.Contains(".pdf"))
                    {
                        await DependencyService.Get<IViewPDF>().ViewPDF(filePath);
                        return;
                    }

                await Launcher.OpenAsync(new OpenFileRequest
                {
                    File = new ReadOnlyFile(filePath)
                });
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        /// <summary>
        /// Returns the base64 attachment text, or null on any failure after the exception is
        /// logged. Callers must cope with null.
        /// </summary>
        public async Task<string> DownloadAttachment(string Serial, string tamemGararType)
        {
            try
            {
                string attachment = null;
                this.IsLoading = true;
                attachment = await EmployeeServ.sharedHelper().DownloadCircularsAndDecisionsAttachment(Serial, tamemGararType);
                this.IsLoading = false;
                return attachment;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                this.IsLoading = false;
                return null;
            }
        }

        /// <summary>
        /// Loads the unfiltered decisions list. Returns false on failure and leaves Decisions at
        /// its previous value.
        /// </summary>
        public async Task<bool> GetDecisions()
        {
            try
            {
                this.IsLoading = true;
                this.Decisions = await EmployeeServ.sharedHelper().GetDescisions();
                this.IsLoading = false;
                return true;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                this.IsLoading = false;
                return false;
            }
        }

        public async Task<bool> GetCirculars()
        {
            try
            {
                this.IsLoading = true;
                this.Circulars = await EmployeeServ.sharedHelper().GetCirculars();
                this.IsLoading = false;
                return true;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                this.IsLoading = false;
                return false;
            }
        }

        /// <summary>
        /// The query uses the raw Day, Month and Year strings, so Search must validate them first.
        /// For example, 5, 3 and 1445 give "s_year=1445&amp;s_month=3&amp;s_day=5".
        /// </summary>
        public async Task<bool> GetDecisionsforDate()
        {
            try
            {
                this.IsLoading = true;

                var param = $"s_year={this.Year}&s_month={this.Month}&s_day={this.Day}";

                this.SearchDecisions = await EmployeeServ.sharedHelper().GetDescisions(param);
                // The search result also replaces Decisions, so the tab list shows only the
                // filtered items until GetDecisions runs again.
                this.Decisions = this.SearchDecisions;
                this.IsLoading = false;
                return true;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                this.IsLoading = false;
                return false;
            }
        }

        /// <summary>
        /// Accepts only the ASCII digits 0-9, so Arabic-Indic digits are rejected. An empty string
        /// returns true, and callers check for emptiness before they call this.
        /// </summary>
        bool IsDigitsOnly(string str)
        {
            try
            {
                foreach (char c in str)
                {
                    if (c < '0' || c > '9')
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                return false;
            }
        }

        public async Task<bool> GetCircularsforDate()
        {
            try
            {
                this.IsLoading = true;

                var param = $"s_year={this.Year}&s_month={this.Month}&s_day={this.Day}";

                this.SearchCirculars = await EmployeeServ.sharedHelper().GetCirculars(param);
                this.Circulars = this.SearchCirculars;
                this.IsLoading = false;
                return true;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                this.IsLoading = false;
                return false;
            }
        }

        /// <summary>
        /// Checks day, month and year in that order and stops at the first alert. IsDigitsOnly runs
        /// before int.Parse, so Parse never sees non-digits. Very long digit strings can still
        /// overflow int and end in the catch.
        /// </summary>
        public async void Search()
        {
            try
            {
                if (this.Day == null || this.Day.Length == 0)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", LocalCircularsAndDecisionsViewModel.LBLDay, "ok");
                    return;
                }

                // Day is only checked against 1-31 and is never matched against the month, so 31
                // in month 2 passes.
                if (this.IsDigitsOnly(this.Day) == false || int.Parse(this.Day) < 1 || int.Parse(this.Day) > 31)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", LocalCircularsAndDecisionsViewModel.LBLDayRev, "ok");
                    return;
                }

                if (this.Month == null || this.Month.Length == 0)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", LocalCircularsAndDecisionsViewModel.LBLMonth, "ok");
                    return;
                }

                if (this.IsDigitsOnly(this.Month) == false || int.Parse(this.Month) < 1 || int.Parse(this.Month) > 12)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", LocalCircularsAndDecisionsViewModel.LBLMonthRev, "ok");
                    return;
                }

                if (this.Year == null || this.Year.Length == 0)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", LocalCircularsAndDecisionsViewModel.LBLYear, "ok");
                    return;
                }

                // The year only has to be non-zero; no calendar range is enforced.
                if (this.IsDigitsOnly(this.Year) == false || int.Parse(this.Year) == 0)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", LocalCircularsAndDecisionsViewModel.LBLYearRev, "ok");
                    return;
                }

                Analytics.TrackEvent("CircularsAndDecisions-View-Search-Action");

                // The two searches run one after the other. Each sets IsLoading false on its own,
                // so the spinner can flicker between them.
                await this.GetDecisionsforDate();
                await this.GetCircularsforDate();


                // The results view opens when at least one search returned a list. A returned list
                // may be empty, so an empty result still switches views instead of showing the
                // alert.
                if (this.SearchCirculars != null || this.SearchDecisions != null)
                {
                    this.CircularsList = false;
                    this.DecisionsList = false;
                    this.SearchList = true;
                    // Both tab buttons turn white while search results are shown. This makes
                    // either tab button reload its list, because a tab reloads only when its style
                    // is WhiteButton.
                    this.CircularsBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["WhiteButton"];
                    this.DecisionsBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["WhiteButton"];
                }
                else
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", "لا يوجد تعاميم او قرارات في التاريخ المحدد", "OK");
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        /// <summary>
        /// Resets the date fields to empty strings and drops the search results. The full Circulars
        /// and Decisions lists are not restored here.
        /// </summary>
        public void ClearSearch()
        {
            try
            {
                this.Month = "";
                this.Year = "";
                this.Day = "";
                this.SearchCirculars = null;
                this.SearchDecisions = null;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }

        private void CircularsBtn()
        {
            try
            {
                Analytics.TrackEvent("CircularsAndDecisions-View-Open Circulars");

                this.IsLoading = true;
                this.DecisionsBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["WhiteButton"];
                // The button style doubles as the "tab inactive" flag, so pressing the tab that is
                // already active does nothing. This relies on the resource dictionary returning
                // the same Style instance on every lookup, because == compares references.
                if (this.CircularsBtnStyle == (Style)Xamarin.Forms.Application.Current.Resources["WhiteButton"])
                {
                    // Not awaited, so the list switches at once and fills in when the fetch
                    // completes.
                    this.GetCirculars();
                    this.DecisionsList = false;
                    this.SearchList = false;
                    this.CircularsList = true;
                    this.CircularsBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["PrimaryButton"];
                    this.ClearSearch();
                }

                this.IsLoading = false;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                this.IsLoading = false;
            }
        }

        /// <summary>
        /// Mirror of CircularsBtn for the decisions tab; the two must keep the same style and
        /// visibility rules.
        /// </summary>
        private void DecisionsBtn()
        {
            try
            {
                Analytics.TrackEvent("CircularsAndDecisions-View-Open Decisions");

                this.IsLoading = true;
                this.CircularsBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["WhiteButton"];
                if (this.DecisionsBtnStyle == (Style)Xamarin.Forms.Application.Current.Resources["WhiteButton"])
                {
                    this.GetDecisions();
                    this.CircularsList = false;
                    this.SearchList = false;
                    this.DecisionsList = true;
                    this.DecisionsBtnStyle = (Style)Xamarin.Forms.Application.Current.Resources["PrimaryButton"];
                    this.ClearSearch();
                }

                this.IsLoading = false;
            }
            catch (Exception e)
            {
                ExceptionHandler.ExcCatch(e);
                this.IsLoading = false;
            }
        }
    }
}
