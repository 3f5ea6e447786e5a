/*
 * Backs a transaction inquiry form: the user enters a number and a year and picks internal or
 * external from a two-item picker. SearchCommand runs search, which checks that both fields are
 * non-empty ASCII digits and that the year is non-zero, alerting through fireAlert on the first
 * failure. It then fetches the Moamla and E7ala records from the internal or external service
 * chosen by PickerIndex. The result view is shown only when both records come back, and the inputs
 * are cleared after the search.
 */
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using CytaRex.Localization;
using PELDADOR.Helpers;
using PELDADOR.Models;
using CytaRex.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace CytaRex.ViewModels
{
    public class MoamlaViewModel : BaseViewModel
    {
        public event FireAlert fireAlert;

        public event showOrHideResultView showResultView;

        string _UNo;

        public string UNo
        {
            get { return _UNo; }
            set { SetProperty(ref _UNo, value); }
        }

        string _UYear;

        public string UYear
        {
            get { return _UYear; }
            set { SetProperty(ref _UYear, value); }
        }


        /// <summary>
        /// Index 0 selects the internal search; any other value, including -1 for no selection,
        /// selects the external one.
        /// </summary>
        int _PickerIndex;

        public int PickerIndex
        {
            get { return _PickerIndex; }
            set { SetProperty(ref _PickerIndex, value); }
        }

        /// <summary>
        /// The order of the items added in the constructor defines what each PickerIndex means.
        /// </summary>
        List<string> _PickerItems;

        public List<string> PickerItems
        {
            get { return _PickerItems; }
            set { SetProperty(ref _PickerItems, value); }
        }

        ICommand _SearchCommand;

        public ICommand SearchCommand
        {
            get { return _SearchCommand; }
            set { SetProperty(ref _SearchCommand, value); }
        }


        Table _E7ala;

        public Table E7ala
        {
            get { return _E7ala; }
            set { SetProperty(ref _E7ala, value); }
        }

        Table _Moamla;

        public Table Moamla
        {
            get { return _Moamla; }
            set { SetProperty(ref _Moamla, value); }
        }

        public MoamlaViewModel()
        {
            SearchCommand = new Command(search);
            PickerItems = new List<string>();
            PickerItems.Add(Messages.Internal);
            PickerItems.Add(Messages.External);

        }




        /// <summary>
        /// Accepts only '0' to '9', so "12a" and non-ASCII digits fail; an empty string returns
        /// true, which is why search checks for emptiness first.
        /// </summary>
        bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first failure, leaving the inputs as
        /// typed so the user can correct them.
        /// </summary>
        async void search()
        {
            Analytics.TrackEvent("Transaction-inquiry-Seacrh-Action");
            try
            {
                if (string.IsNullOrEmpty(UNo))
                {

                    fireAlert(Messages1.Wrong, LocalMoamla.AlertReuiredMoamelNo);
                    return;
                }

                if (!IsDigitsOnly(UNo))
                {

                    fireAlert(Messages1.Wrong, LocalMoamla.AlertNumOnly);
                    return;
                }


                if (string.IsNullOrEmpty(UYear))
                {

                    fireAlert(Messages1.Wrong, LocalMoamla.AlertRequiredYear);
                    return;
                }



                if (!IsDigitsOnly(UYear))
                {

                    fireAlert(Messages1.Wrong, LocalMoamla.AlertYearNumOnly);
                    return;
                }

                // A digit string too large for Int32, such as "99999999999", throws
                // OverflowException; the outer catch clears IsLoading but shows no alert. A year
                // such as "0000" parses to 0 and is rejected.
                if (Int32.Parse(UYear) == 0)
                {

                    fireAlert(Messages1.Wrong, LocalMoamla.AlertIncorrectYear);
                    return;
                }



                if (PickerIndex == 0)
                {
                    try
                    {
                   
                        // The result view is hidden before the fetch so a stale result is not
                        // shown during loading.
                        showResultView(false);
                        IsLoading = true;
                        Moamla = await PublicServicesHelper.sharedHelper().SearchMoamlaIn(UNo, UYear);

                        E7ala = await PublicServicesHelper.sharedHelper().SearchE7alaIn(UNo, UYear);



                        IsLoading = false;

                        // Both records must come back non-null; if either is missing, the result
                        // view stays hidden.
                        if (Moamla == null || E7ala == null)
                        {
                            fireAlert("", Messages1.LBLNoRes);
                            showResultView(false);
                        }
                        else
                            showResultView(true);

                        // The inputs are cleared after every completed search, whether or not it
                        // found anything, but not when validation fails.
                        UNo = "";
                        UYear = "";
                        return;
                    }
                    catch (Exception E)
                    {
                        Crashes.TrackError(E);

                        IsLoading = false;
                        fireAlert("", CytaRex.Localization.Messages.NetworkError);

                        return;
                    }
                }
                else
                {
                    try
                    {
                        showResultView(false);
                        IsLoading = true;
                        Moamla = await PublicServicesHelper.sharedHelper().SearchMoamlaOut(UNo, UYear);

                        E7ala = await PublicServicesHelper.sharedHelper().SearchE7alaOut(UNo, UYear);

                        IsLoading = false;

                        if (Moamla == null || E7ala == null)
                        {
                            fireAlert("", Messages1.LBLNoRes);
                            showResultView(false);
                        }
                        else
                            showResultView(true);
                        UNo = "";
                        UYear = "";

                        return;
                    }

                    catch (Exception E)
                    {
                        Crashes.TrackError(E);
                        IsLoading = false;
                        fireAlert("", CytaRex.Localization.Messages.NetworkError);

                        return;
                    }
                }


            }

            catch (Exception E)
            {
                Crashes.TrackError(E);
                IsLoading = false;
            }

        }


        public delegate void FireAlert(string title, string alert);


        /// <summary>
        /// search passes true only when both records were found and false otherwise.
        /// </summary>
        public delegate void showOrHideResultView(bool hide);


    }
}
