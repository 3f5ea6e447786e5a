/*
 * Code-behind for a notification page: it sets a new view model as its binding context, opens a
 * settings page from the toolbar, and copies a label's text to the clipboard through a platform
 * service.
 */
using System;
using CytaRex.CustomViews;
using CytaRex.Interfaces;
using CytaRex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotificationCenterView : ContentPage
	{
		NotificationCenterViewModel NotificationVM;
		public NotificationCenterView()
		{
			InitializeComponent();

			NotificationVM = new NotificationCenterViewModel();
			BindingContext = NotificationVM;
		}

		void ToolbarItem_Clicked(object sender, EventArgs e)
		{
			// Pushes onto the detail pane's stack, so the settings page opens inside the
			// master-detail layout.
			XamarinApplication.MDPage.Detail.Navigation.PushAsync(new NetificationsCenterSettingView());
		}

		void CopyTextMsg(object sender, EventArgs e)
		{
			var lblText = sender as Label;
			var msg = lblText.Text;

			// The clipboard implementation is looked up per platform on each call.
			DependencyService.Get<ICopyClipBoard>().CopyToClipboard(msg);
		}
	}
}
