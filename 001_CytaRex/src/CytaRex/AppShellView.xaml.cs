/*
 * Sets up the app's Shell: loads its XAML, hides the tab bar, keeps the nav bar, enables iOS
 * safe-area insets, and binds a view model that holds the shell and fetches services.
 */
using CytaRex.Services;
using CytaRex.Services.Common;
using CytaRex.ViewModels;
using CytaRex.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
 
using Device = Xamarin.Forms.Device;



namespace CytaRex
{
    public partial class AppShellView : Shell
    {
        AppShellViewModel appShellVM = null;
        public AppShellView()
        {
            try
            {
                InitializeComponent();
                Shell.SetTabBarIsVisible(this, false);
                Shell.SetNavBarIsVisible(this, true);


                this.On<iOS>().SetUseSafeArea(true);
                // Built after InitializeComponent, because mainShell is only assigned when the
                // XAML loads.
                appShellVM = new AppShellViewModel { MainShell = this.mainShell };
                BindingContext = appShellVM;
                appShellVM.getServices();

            }
            catch (System.Exception exception)
            {
                // Errors are passed to ExceptionHandler instead of thrown, so the shell can finish
                // construction only partly set up.
                ExceptionHandler.ExcCatch(exception);
            }
        }
    }
}
