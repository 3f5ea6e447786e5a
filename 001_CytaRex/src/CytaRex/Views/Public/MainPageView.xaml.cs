/*
 * Sets up the main public page by loading its XAML, binding a new view model and logging an App
 * Center analytics event when the page opens; any exception during construction goes to the shared
 * exception handler.
 */
using CytaRex.Localization.Public;
using CytaRex.Models.Public;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Public;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Public
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MainPageView : ContentPage
	{
		MainPageViewModel _ViewModel;

		public MainPageView()
		{
			try
			{
				InitializeComponent();

				_ViewModel = new MainPageViewModel();
				// The view model is created first, so the XAML bindings resolve against it.
				BindingContext = _ViewModel;
				Microsoft.AppCenter.Analytics.Analytics.TrackEvent("MainPageView-View", null);
			}
			catch (Exception exc)
			{
				ExceptionHandler.ExcCatch(exc);
			}
		}
	}
}
