/*
 * Lists the current user's trusted devices and revokes them. The constructor starts getDevices,
 * which fetches the devices for the user helper's userID, replaces devices (notifying bindings via
 * SetProperty) and raises dataLoaded. revokeDeviceWithId finds the device by ID, revokes it and
 * starts a reload. Failures are logged to App Center Crashes and shown as a network-error alert.
 */
using CytaRex.ViewModels;
using PELDADOR.Helpers;
using PELDADOR.Models;
using Microsoft.AppCenter.Crashes;
using CytaRex.Localization;
using System.Collections.Generic;
using System;
using Microsoft.AppCenter.Analytics;

namespace CytaRex
{
    public class TrustedDevicesViewModel : BaseViewModel
    {
        public delegate void FireAlert(string title, string alert);
        public event FireAlert fireAlert;

        public delegate void DataLoaded();
        public event DataLoaded dataLoaded;

        List<PELDADOR.Models.Table> _devices;
        public List<PELDADOR.Models.Table> devices
        {
            get { return _devices; }
            set { SetProperty(ref _devices, value); }
        }

        public TrustedDevicesViewModel()
        {
            devices = new List<PELDADOR.Models.Table>();
            getDevices();
        }

        /// <summary>
        /// Revokes by list position without reloading or raising dataLoaded, so devices and the
        /// view keep the revoked entry. An out-of-range index lands in the handler.
        /// </summary>
        public async void revokeDeviceAtIndex(int index)
        {
            try
            {
                var device = devices[index];
                IsLoading = true;
                await UserHelper.sharedHelper().revokeDevice(device);
                IsLoading = false;
            }
            catch (Exception e) {
                Crashes.TrackError(e);
                IsLoading = false;
                fireAlert("",Messages.NetworkError);
            }
        }

        public async void revokeDeviceWithId(int ID)
        {
            try
            {
                IsLoading = true;

                // An unknown ID is skipped quietly: nothing is revoked, but dataLoaded is still
                // raised.
                var selectedDevice = devices.Find(d => d.ID == ID);

                Analytics.TrackEvent("TrustedDevices-View-Revoke-Action");

                if (selectedDevice != null)
                {
                    await UserHelper.sharedHelper().revokeDevice(selectedDevice);
                    // getDevices is async void and not awaited. IsLoading is cleared and
                    // dataLoaded raised below before the reload finishes, and dataLoaded is raised
                    // again once it does.
                    getDevices();
                }

                IsLoading = false;
                dataLoaded();
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                IsLoading = false;
                fireAlert("",Messages.NetworkError);
            }
        }

        async void getDevices()
        {
            try {
                IsLoading = true;
                devices = await UserHelper.sharedHelper().getDevicesForID(UserHelper.sharedHelper().userID);
                IsLoading = false;
                dataLoaded();
            }
            catch (Exception e) {
                Crashes.TrackError(e);
                IsLoading = false;
                fireAlert("",Messages.NetworkError);
            }
        }
    }
}
