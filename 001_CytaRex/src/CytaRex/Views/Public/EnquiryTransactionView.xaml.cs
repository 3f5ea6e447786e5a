/*
 * Sets up a transaction enquiry screen by logging an analytics event, filling localized
 * placeholders and button text, hiding the result scroll view and binding a new view model, with
 * any setup failure passed to the shared handler.
 */
using System;
using CytaRex.Localization.Public;
using CytaRex.Localization;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Public;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace CytaRex.Views.Public
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EnquiryTransactionView : BaseView
	{
		EnquiryTransactionViewModel moamlaVM;
		public EnquiryTransactionView()
		{
			try
			{
				// This must run first, because it creates the named controls used below.
				InitializeComponent();
				Analytics.TrackEvent("EnquiryTransactionView-View");
				this.queryNumberEntry.Placeholder = LocalMoamla.ENTTransNumber;
				this.yearHjryEntry.Placeholder = LocalMoamla.ENTYHijri;
				this.searchBtn.Text = LocalMoamla.Search + " \uf002";
				this.infoScrollView.IsVisible = false;
				moamlaVM = new EnquiryTransactionViewModel();
				BindingContext = moamlaVM;
			}
			catch (Exception ex)
			{
				// The exception is not rethrown, so the view still exists but may have no binding
				// context.
				ExceptionHandler.ExcCatch(ex);
			}
		}
	}
}
