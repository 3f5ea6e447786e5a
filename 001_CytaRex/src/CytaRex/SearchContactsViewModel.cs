/*
 * Backs a contact search page. getSiteMap loads the site list and a matching list of names.
 * searchContacts checks the chosen site and extension, queries contacts by name, extension and
 * site, and marks each result for either a server image or a default image. Pages learn of changes
 * through DataChangedEvent, showResult and fireAlert, which are raised without null checks, so
 * handlers must be attached before these methods run. IsLoading is cleared on both success and
 * failure.
 */
using System;
using System.Collections.Generic;
using PELDADOR.Helpers;
using PELDADOR.Models;
using CytaRex.Localization;
using CytaRex.ViewModels;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;

namespace CytaRex
{
    public class SearchContactsViewModel : BaseViewModel
    {
        string _name;
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value);

            }
        }

        string _ext;
        public string ext
        {
            get
            {
                return _ext;
            }
            set
            {
                SetProperty(ref _ext, value);

            }
        }

        Table _selectedSiteMap;
        public Table selectedSiteMap
        {
            get
            {
                return _selectedSiteMap;
            }
            set
            {
                SetProperty(ref _selectedSiteMap, value);

            }
        }

        List<Table> _siteMapList;
        public List<Table> siteMapList
        {
            get
            {
                return _siteMapList;
            }
            set
            {
                SetProperty(ref _siteMapList, value);

            }
        }

        /// <summary>
        /// Site names in the same order as siteMapList, so an index in one list finds the matching
        /// Table in the other.
        /// </summary>
        List<string> _siteMapStringList;
        public List<string> siteMapStringList
        {
            get
            {
                return _siteMapStringList;
            }
            set
            {
                SetProperty(ref _siteMapStringList, value);

            }
        }

        List<Table> _contacts;
        public List<Table> contacts
        {
            get
            {
                return _contacts;
            }
            set
            {
                SetProperty(ref _contacts, value);

            }
        }

        public delegate void DataChanged();
        public event DataChanged DataChangedEvent;
        public event DataChanged clearData;

        public delegate void ShowResult(Boolean show);
        public event ShowResult showResult;

        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;

        public SearchContactsViewModel()
        {

        }

        /// <summary>
        /// Loads every site with GetSiteMap(true, "") and builds the name list from it. IsLoading
        /// is cleared before the loop, and a null reply makes the loop throw, which reaches the
        /// catch and shows the network alert.
        /// </summary>
        public async void getSiteMap()
        {

            try
            {
                IsLoading = true;

                siteMapList = await PublicServicesHelper.sharedHelper().GetSiteMap(true, "");
                IsLoading = false;
                siteMapStringList = new List<string>();
                foreach (Table t in siteMapList)
                {
                    siteMapStringList.Add(t.Site_Name);
                }
                DataChangedEvent();
            }
            catch (Exception err)
            {
                Crashes.TrackError(err);
                IsLoading = false;
                fireAlert("", Messages.NetworkError);
            }

        }

        /// <summary>
        /// Validates the input, then searches. A null reply hides the results, while any list, even
        /// an empty one, shows them.
        /// </summary>
        public async void searchContacts()
        {
            try
            {
                if (selectedSiteMap == null)
                {
                    fireAlert(Messages.Error, LocalSearchContacts.AlertRequiredSite);
                    return;
                }
                int num;
                // An extension must parse as an int unless it is null or empty: "204" and "" pass,
                // while "20a" raises the numbers-only alert.
                if (!int.TryParse(ext, out num) && !string.IsNullOrEmpty(ext))
                {
                    fireAlert(Messages.Error, LocalSearchContacts.AlertNumOnly);
                    return;
                }
                try
                {
                    Analytics.TrackEvent("Search-Contacts-Action");

                    IsLoading = true;
                    contacts = await PublicServicesHelper.sharedHelper().SearchContacts(name, ext, selectedSiteMap);
                    
                    if (contacts == null)
                    {
                        showResult(false);
                    }
                    else
                    {
                        foreach (Table contact in contacts)
                        {

                            // A non-empty ImgLink becomes the image Uri. new Uri throws on a
                            // relative or malformed link, which sends the whole search to the
                            // catch below as a network error.
                            if (contact.ImgLink != null && contact.ImgLink.Length != 0)
                            {
                                contact.ContactImageURI = new Uri(contact.ImgLink);
                                contact.ContactHasServerImage = true;
                            }
                            else
                            {
                                contact.ContactHasDefaultImage = true;
                            }
                        }
                        showResult(true);
                    }

                    IsLoading = false;
                }

                catch (Exception err)
                {
                    Crashes.TrackError(err);
                    IsLoading = false;
                    showResult(false);
                    fireAlert("", Messages.NetworkError);
                }
            }

            catch (Exception err)
            {
                // Catches failures outside the search call, such as from the validation alerts; it
                // only logs them and clears IsLoading, without showing anything.
                Crashes.TrackError(err);
                IsLoading = false;

            }
        }

    }

}
