/*
 * Code-behind whose constructor loads this dictionary's XAML-defined resources through
 * InitializeComponent.
 */
using Xamarin.Forms;

namespace CytaRex.Resources
{
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            InitializeComponent();
        }
    }
}
