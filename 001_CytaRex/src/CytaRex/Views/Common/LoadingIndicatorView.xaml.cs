/*
 * Content view whose constructor loads its compiled XAML layout and passes any failure to
 * ExceptionHandler.ExcCatch.
 */
using CytaRex.Services.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingIndicatorView : ContentView
    {
        public LoadingIndicatorView()
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception exc)
            {
                // The exception is not rethrown, so the view is still constructed even if loading
                // its layout failed.
                ExceptionHandler.ExcCatch(exc);
            }
        }
    }
}
