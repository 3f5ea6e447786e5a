/*
 * Displays one Schedule's course details by logging an analytics event, building the XAML page and
 * binding it to a view model made from the given schedule, with any exception reported to
 * ExceptionHandler.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Models.Common;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.DeviceInfo;
using Device = Plugin.DeviceInfo.CrossDeviceInfo;
using Xamarin.Essentials;
using CytaRex.Views.Common;

namespace CytaRex.Views.Academic
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CourseDetailsView : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Overwritten by the constructor argument, so this default stays only if an earlier step
        /// throws.
        /// </summary>
        Schedule obj = new Schedule();
        public CourseDetailsView(Schedule schedule)
        {
            try
            {
                Analytics.TrackEvent("CourseDetailsView-View");
                InitializeComponent();
                obj = schedule;
                var a = new CourseDetailsViewModel(obj);
                BindingContext = a;
            }
            catch (Exception e)
            {
                // Every exception is caught, so the constructor never throws, and a failure can
                // leave the page without a BindingContext.
                ExceptionHandler.ExcCatch(e);
            }
        }
    }
}
