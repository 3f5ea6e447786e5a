/*
 * Asks the user to confirm logout each time the page appears. On confirm, it awaits
 * LogoutViewModel.logoutUser before leaving. Either answer replaces the app's main page with a new
 * AppShellView. Exceptions in either method go to ExceptionHandler.ExcCatch.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Common;
using Microsoft.AppCenter.Analytics;

namespace CytaRex.Views.Common
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LogoutView : ContentPage
	{
        #region Constructor

        public LogoutView()
		{
			try
			{
				Analytics.TrackEvent("LogoutView-View");

				InitializeComponent();
			}
			catch (Exception ex)
			{
				// Handle exceptions using our exception handler class
				ExceptionHandler.ExcCatch(ex);
			}


		}

        #endregion

        protected async override void OnAppearing()
		{
			try
			{
				base.OnAppearing();


				// DisplayAlert returns true only when the first (accept) button is chosen.
				var response = await DisplayAlert("", "هل تود فعلا تسجيل الخروج ", "نعم", "لا");
				if (response == true)
				{
					LogoutViewModel _logoutViewModel = new LogoutViewModel(); 
					await _logoutViewModel.logoutUser();

					Application.Current.MainPage = new AppShellView();

				}
				else
				{
					// Declining also replaces the main page, so this page never stays shown once
					// the prompt closes.
					Application.Current.MainPage = new AppShellView();
				}
			}
			catch (Exception ex)
			{
				// Handle exceptions using our exception handler class
				ExceptionHandler.ExcCatch(ex);
			}
		}


	}
}
