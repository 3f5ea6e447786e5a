/*
 * Code-behind for a compiled XAML page that logs an App Center event when constructed and then
 * builds its controls.
 */
using CytaRex.Models;
using CytaRex.Services.Common;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Student
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinalExamsScheduleView : BaseView
    {
        #region Constructor
        public FinalExamsScheduleView()
        {
            try
            {
                // The event is named "FinalExamsScheduleView-View"; because it is sent first, a
                // throw here skips InitializeComponent and reaches ExcCatch.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent(nameof(FinalExamsScheduleView) + "-View");
                InitializeComponent();

            }
            catch (Exception ex)
            { Services.Common.ExceptionHandler.ExcCatch(ex); }
        }
        #endregion
    }
}
