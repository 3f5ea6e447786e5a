/*
 * Builds the page from its compiled XAML. Any exception from InitializeComponent goes to
 * ExceptionHandler.ExcCatch instead of propagating, so the constructor still returns a page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.Services.Common;

namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarsadView : ContentPage
    {
        public MarsadView()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // Handle exceptions using our exception handler class
                ExceptionHandler.ExcCatch(ex);
            }
        }
    }
}
