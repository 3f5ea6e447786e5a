/*
 * Page whose two tap handlers each push another admission page, wrapped in its own NavigationPage,
 * onto the current navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AdmServiceView : ContentPage
	{
		public AdmServiceView ()
		{
			InitializeComponent ();


		}

		void RegistrationDataBtn_OnTapped(object sender, System.EventArgs e)
		{

			// The push is not awaited, so the handler returns before the transition finishes.
			Navigation.PushAsync(new NavigationPage(new AdmissionConfirmationView()));

		}

		void FollowUpBtn_OnTapped(object sender, System.EventArgs e)
		{

			Navigation.PushAsync(new NavigationPage(new AdmissionFollowUp()));

		}
	}
}
