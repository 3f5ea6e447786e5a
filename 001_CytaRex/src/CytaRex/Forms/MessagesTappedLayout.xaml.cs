/*
 * Code-behind for a Xamarin.Forms page whose layout is built from compiled XAML.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XLabs.Forms.Controls;

namespace CytaRex.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessagesTappedLayout : ContentPage
	{
		public MessagesTappedLayout ()
		{
			// Builds the page's elements from its XAML; named element fields are set only after
			// this runs.
			InitializeComponent ();
		}

        /// <summary>
        /// Has the (object, EventArgs) shape that a TapGestureRecognizer's Tapped event expects.
        /// </summary>
        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {   
        }

        void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
        }

        void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
        }
    }
}
