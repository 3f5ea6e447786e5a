/*
 * Shows research results bound to a ResearchViewModel created with an empty string, and opens the
 * chosen result's page in the system browser. Failures in setup or selection go to
 * ExceptionHandler.ExcCatch instead of propagating.
 */
using System;
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Public;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using CytaRex.Models.Public;

namespace CytaRex.Views.Public
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReasearchResultCView : ContentView
    {
        ViewModels.Public.ResearchViewModel researchVM;

        public ReasearchResultCView()
        {
            try
            {
                InitializeComponent();

                this.researchVM = new ViewModels.Public.ResearchViewModel("");

                // XAML bindings resolve against this view model.
                this.BindingContext = researchVM;

                Analytics.TrackEvent("ResearchView-View");
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                var item = e.SelectedItem as ResearchModel;

                // The address is built from the item's Site_ID, LANG_ID and RID; a
                // non-ResearchModel selection leaves item null, and the resulting exception is
                // caught below.
                Launcher.OpenAsync(new Uri("http://www.university.example/Show_Res.aspx?Site_ID=" + item.Site_ID + "&lng=" + item.LANG_ID + "&RN=" + item.RID));
            }
            catch (Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
