/*
 * Builds a compiled-XAML page whose constructor loads its markup and hands any load exception to
 * ExceptionHandler.ExcCatch.
 */
using CytaRex.Services.Common;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetConnectionView : Xamarin.Forms.ContentPage
    {
        public NoInternetConnectionView()
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception exc)
            {
                // If ExcCatch returns, construction still completes, possibly without the XAML
                // content.
                ExceptionHandler.ExcCatch(exc);
            }
        }
    }
}
