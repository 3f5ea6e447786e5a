/*
 * Drives a search screen that takes a number and a year, checks both, and looks up two
 * EnquiryTransaction records through PublicServ. SearchCommand, bound in the constructor, runs
 * search, which validates inquireNumber and UYear and then picks the In or Out pair of service
 * calls by PickerIndex. The results land in moamla and e7ala, whose getters trim three text fields
 * on each read, and then either scrollViewVisibility or an alert reports whether anything was
 * found. LoadingVisibility is raised for the whole run and lowered at the end, or when an
 * exception reaches the inner handler.
 */
using System;
using System.Web;
using System.Windows.Input;

using Xamarin.Forms;

using CytaRex.Services.Common;
using CytaRex.Localization;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using CytaRex.Localization.Public;
using CytaRex.Models.Public;
using CytaRex.Services.Public;

namespace CytaRex.ViewModels.Public
{
    /// <summary>
    /// Setters for inquireNumber, LoadingVisibility, scrollViewVisibility, PickerIndex,
    /// SearchCommand and the two results notify only when the value actually changes, while UYear
    /// goes through the base class SetProperty.
    /// </summary>
    internal class EnquiryTransactionViewModel : BaseViewModel
    {
        #region "delegates"
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;
        public delegate void showOrHideResultView(bool hide);
        public event showOrHideResultView showResultView;
        #endregion "delegates"

        #region "global variables"
        private string _inquireNumber;
        private bool _LoadingVisibility;
        private bool _scrollViewVisibility;
        private string _UYear;
        private int _PickerIndex;
        #endregion

        #region "Properties"
        public string inquireNumber
        {
            get { return _inquireNumber; }
            set
            {
                if (_inquireNumber != value)
                {
                    _inquireNumber = value;
                    OnPropertyChanged("inquireNumber");
                }
            }
        }
        public bool LoadingVisibility
        {
            get { return _LoadingVisibility; }
            set
            {
                if (_LoadingVisibility != value)
                {
                    _LoadingVisibility = value;
                    OnPropertyChanged("LoadingVisibility");
                }
            }
        }

        public bool scrollViewVisibility
        {
            get { return _scrollViewVisibility; }
            set
            {
                if (_scrollViewVisibility != value)
                {
                    _scrollViewVisibility = value;
                    OnPropertyChanged("scrollViewVisibility");
                }
            }
        }

        public string UYear
        {
            get { return _UYear; }
            set { SetProperty(ref _UYear, value); }
        }


        /// <summary>
        /// Selects which service pair search calls: 0 uses the In methods, 1 uses the Out methods,
        /// and any other value only shows an alert asking for a type.
        /// </summary>
        public int PickerIndex
        {
            get { return _PickerIndex; }
            set
            {
                if (_PickerIndex != value)
                {
                    _PickerIndex = value;
                    OnPropertyChanged("PickerIndex");
                }
            }
        }
        #endregion

        #region "Command"
        private ICommand _SearchCommand;
        public ICommand SearchCommand
        {
            get { return _SearchCommand; }
            set
            {
                if (_SearchCommand != value)
                {
                    _SearchCommand = value;
                    OnPropertyChanged("SearchCommand");
                }
            }
        }
        #endregion

        #region "Var"
        private EnquiryTransaction _e7ala;
        /// <summary>
        /// Each read trims DEPT_NAME, SECT_NAME and UX_DATE in place on the stored object before
        /// returning it. If any of those fields is null, Trim throws, the handler logs it, and the
        /// getter returns null even though a record is stored.
        /// </summary>
        public EnquiryTransaction e7ala { 
            get 
            {
                try
                {
                    if(_e7ala!=null)
                    {
                        _e7ala.DEPT_NAME = _e7ala.DEPT_NAME.Trim();
                        _e7ala.SECT_NAME = _e7ala.SECT_NAME.Trim();
                        _e7ala.UX_DATE = _e7ala.UX_DATE.Trim();
                    }
                    
                    return _e7ala;
                }
                catch(Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                    return null;
                }
             }
            set
            {
                if(_e7ala != value)
                {
                    _e7ala=value;
                    OnPropertyChanged("e7ala");
                }
            }
        }
        private EnquiryTransaction _moamla;
        public EnquiryTransaction moamla {
            get
            {
                try
                {
                    if (_moamla != null)
                    {
                        _moamla.DEPT_NAME = _moamla.DEPT_NAME.Trim();
                        _moamla.SECT_NAME = _moamla.SECT_NAME.Trim();
                        _moamla.UX_DATE = _moamla.UX_DATE.Trim();
                    }

                    return _moamla;
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                    return null;
                }
            }
            set
            {
                if (_moamla != value)
                {
                    _moamla = value;
                    OnPropertyChanged("moamla");
                }
            }
        }
        #endregion

        #region "Constructor"
        /// <summary>
        /// Wires SearchCommand to search, and the command object is replaced only through its
        /// setter.
        /// </summary>
        public EnquiryTransactionViewModel()
        {
            try
            {
                SearchCommand = new Command(search);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }


        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Accepts only ASCII '0' to '9', so "2023" returns true while "20a3" or "20 23" return
        /// false. An empty string passes the loop and returns true, so callers test for empty
        /// first, as search does; a null argument throws inside the loop and is reported as false.
        /// </summary>
        private bool IsDigitsOnly(string str)
        {
            try
            {
                foreach (char c in str)
                {
                    if (c < '0' || c > '9')
                        return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
                return false;
            }

        }
        /// <summary>
        /// Runs as async void from the command, so its failures are caught here rather than
        /// returned to a caller, and the two nested handlers keep any exception inside this method.
        /// </summary>
        private async void search()
        {
            try
            {
                // Shown before validation, so it stays visible while any alert dialog below is
                // awaited.
                LoadingVisibility = true;
                Analytics.TrackEvent("Transaction-inquiry-Seacrh-Action");
                try
                {
                    // Validation runs in a fixed order and stops at the first failure: empty
                    // number, non-digit number, empty year, non-digit year, then a zero year.
                    if (String.IsNullOrEmpty(inquireNumber))
                    {
                        await Application.Current.MainPage.DisplayAlert(Messages.Wrong, LocalMoamla.AlertReuiredMoamelNo, "Ok");
                    }
                    else if (!IsDigitsOnly(inquireNumber))
                    {
                        await Application.Current.MainPage.DisplayAlert(Messages.Wrong, LocalMoamla.AlertNumOnly, "Ok");
                    }
                    else if (String.IsNullOrEmpty(UYear))
                    {
                        await Application.Current.MainPage.DisplayAlert(Messages.Wrong, LocalMoamla.AlertRequiredYear, "Ok");
                    }
                    else if (!IsDigitsOnly(UYear))
                    {
                        await Application.Current.MainPage.DisplayAlert(Messages.Wrong, LocalMoamla.AlertYearNumOnly, "Ok");
                    }
                    else if (Int32.Parse(UYear) == 0)
                    {
                        // Reached when the digits-only year parses to 0, as "0000" does. A year
                        // too long for Int32, such as "99999999999", makes Parse throw
                        // OverflowException instead, which the inner catch logs before hiding the
                        // loader.
                        await Application.Current.MainPage.DisplayAlert(Messages.Wrong, LocalMoamla.AlertIncorrectYear, "Ok");
                    }
                    else
                    {
                        if (PickerIndex == 0)
                        {
                            try
                            {
                                
                                // The two lookups are awaited one after the other, moamla first,
                                // and an exception in either skips the clearing of the inputs and
                                // shows the general error.
                                moamla = await PublicServ.sharedServices().SearchMoamlaIn(inquireNumber, UYear);

                                e7ala = await PublicServ.sharedServices().SearchE7alaIn(inquireNumber, UYear);
                                // For PickerIndex 0, one non-null result is enough to reveal the
                                // results view.
                                if (moamla != null || e7ala != null)
                                {
                                    scrollViewVisibility = true;
                                }
                                else
                                {
                                    await Application.Current.MainPage.DisplayAlert("", Messages.LBLNoRes, "Ok");
                                }
                                // Inputs are cleared whether or not anything was found, but not
                                // when a lookup throws.
                                inquireNumber = "";
                                UYear = "";

                            }
                            catch (Exception ex)
                            {
                                Crashes.TrackError(ex);
                                await Application.Current.MainPage.DisplayAlert("", ErrorMessages.GeneralError, "ok");
                            }

                        }
                        else if (PickerIndex == 1)
                        {
                            try
                            {
                                moamla = await PublicServ.sharedServices().SearchMoamlaOut(inquireNumber, UYear);

                                e7ala = await PublicServ.sharedServices().SearchE7alaOut(inquireNumber, UYear);

                                // For PickerIndex 1, both results must be non-null to reveal the
                                // results view, so one found record alone shows the no-result
                                // alert.
                                if (moamla != null && e7ala != null)
                                {
                                    scrollViewVisibility = true;
                                }
                                else
                                {
                                    await Application.Current.MainPage.DisplayAlert("", Messages.LBLNoRes, "Ok");

                                }

                                inquireNumber = "";
                                UYear = "";

                            }
                            catch (Exception ex)
                            {
                                Crashes.TrackError(ex);
                                // Also clears the inherited IsLoading flag, and LoadingVisibility
                                // is still lowered after this branch completes.
                                IsLoading = false;
                                await Application.Current.MainPage.DisplayAlert("", ErrorMessages.GeneralError, "ok");
                            }

                        }
                        else
                        {
                            await Application.Current.MainPage.DisplayAlert("error", "please select type", "cancel");
                        }

                    }
                    // Reached after every validation alert and both search branches, since their
                    // exceptions are handled locally; an exception outside them, such as from
                    // Parse, skips this line and relies on the catch below.
                    LoadingVisibility = false;



                }
                catch (Exception ex)
                {
                    ExceptionHandler.ExcCatch(ex);
                    LoadingVisibility = false;
                }


            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        #endregion

    }
}
