/*
 * Xamarin.Forms page whose content comes only from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StudentRights : ContentPage
    {
        public StudentRights()
        {
            // Builds the XAML-defined controls for this page.
            InitializeComponent();
        }
    }
}
