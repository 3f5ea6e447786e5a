/*
 * Page bound to a PatientSubViewModel whose two button handlers read a label's text from the
 * tapped item's layout tree and open a visit page or a queue page with it.
 */
using System;
using Xamarin.Forms;
using CytaRex.ViewModels;

namespace CytaRex
{
    public partial class PatientSubView : ContentPage
    {

        PatientSubViewModel PSubVM = new PatientSubViewModel();
        public PatientSubView()
        {
            InitializeComponent();
            this.BindingContext = PSubVM; 
        }

        private void btn_calendar(object sender, EventArgs e)
        {
           // Walks up from the tapped Grid, then down through Children[1], [2], [0], [0];
           // reordering or renesting the XAML makes these casts fail at runtime.
           string s =  ((Label)((StackLayout)((Grid)((Grid)((Grid)((Grid)((Grid)sender).ParentView).Parent).Children[1]).Children[2]).Children[0]).Children[0]).Text;
            Navigation.PushAsync(new PatientSubVisitView(s));
        }

        private void btn_watch(object sender, EventArgs e)
        {
            // Same lookup as btn_calendar, so both must change together.
            string s = ((Label)((StackLayout)((Grid)((Grid)((Grid)((Grid)((Grid)sender).ParentView).Parent).Children[1]).Children[2]).Children[0]).Children[0]).Text;
            Navigation.PushAsync(new PatientSubQueueView(s));
        }

    }
}
