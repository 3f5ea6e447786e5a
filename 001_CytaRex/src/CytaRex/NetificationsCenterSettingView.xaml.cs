/*
 * A settings page binds to a notifications view model and forwards each switch toggle to it,
 * passing an id and status read from labels near the switch.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.Services;
using CytaRex.Localization;
using Newtonsoft.Json;
using CytaRex.Models;
using CytaRex.ViewModels;
using Microsoft.AppCenter.Analytics;


namespace CytaRex
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NetificationsCenterSettingView : ContentPage
	{
        int i;
        /// <summary>
        /// One view model instance serves as binding context and receives every toggle.
        /// </summary>
        NetificationsCenterSettingViewModel NotificationsVM = new NetificationsCenterSettingViewModel();
        public NetificationsCenterSettingView()
        {

            InitializeComponent();
            this.BindingContext=NotificationsVM ;


        }
        public void StatusSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            var toggle = (Switch)sender;
            // Climbs three grids up from the switch, then parses the second label of the second
            // child grid as the id.
            int NewsId = System.Convert.ToInt32(((Label)(((Grid)((Grid)((Grid)toggle.ParentView).Parent).Children[1])).Children[1]).Text);
            // The status comes from the third label's text, not from e.Value.
            bool status = System.Convert.ToBoolean(((Label)(((Grid)((Grid)((Grid)toggle.ParentView).Parent).Children[1])).Children[2]).Text);

            NotificationsVM.GetStatusON(NewsId,status);
        }
    }
}
