/*
 * Builds a Xamarin.Forms page that logs an analytics event, loads its compiled XAML, then creates
 * and binds its view model, passing any constructor exception to ExceptionHandler.ExcCatch instead
 * of letting it propagate.
 */
using System;
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic.Student;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Academic.Student
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AluminOffersView : BaseView
    {
        /// <summary>
        /// Stays null if an earlier constructor step throws.
        /// </summary>
        AluminOffersViewModel AluminOffersVM;

        public AluminOffersView()
        {
            try
            {
                Analytics.TrackEvent("AluminOffersView-View");

                InitializeComponent();
                AluminOffersVM = new AluminOffersViewModel();
                // Runs after InitializeComponent so the XAML bindings resolve against this view
                // model.
                BindingContext = AluminOffersVM;
            }
            catch (Exception ex) { ExceptionHandler.ExcCatch(ex); }
        }
    }
}
