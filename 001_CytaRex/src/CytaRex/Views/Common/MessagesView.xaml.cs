/*
 * Builds the page from its compiled XAML. Unlike the other two pages, an exception from
 * InitializeComponent is not caught here.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CytaRex.ViewModels.Common;
using Microsoft.AppCenter.Analytics;


namespace CytaRex.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessagesView : ContentPage
    {
        public MessagesView()
        {
            this.InitializeComponent();
        }

    }
}
