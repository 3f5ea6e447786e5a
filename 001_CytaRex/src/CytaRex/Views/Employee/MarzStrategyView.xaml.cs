/*
 * Xamarin.Forms page that loads its compiled XAML and logs an App Center view event when created;
 * failures go to ExceptionHandler.
 */
using Microsoft.AppCenter.Analytics;
using CytaRex.Services.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Employee
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MarzStrategyView : ContentPage
	{
		public MarzStrategyView()
		{
			try
			{
                InitializeComponent();
                // The name comes from the runtime type, so here it is "MarzStrategyView-View".
                Analytics.TrackEvent(GetType().Name + "-View");
			}
			catch (System.Exception ex)
			{
				ExceptionHandler.ExcCatch(ex);
			}
		}

	}
}
