using CytaRex.Models.Employee;
using CytaRex.Models.Responses.Employee;
using CytaRex.Localization.Employee;
using CytaRex.ViewModels.Employee;
using Newtonsoft.Json;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;
using ZXing;

namespace CytaRex.Views.Employee

{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircularsAndDecisionsView : BaseView
    {
        public CircularsAndDecisionsView()
        {
            // Must run first: it creates the named lists used below, so touching them earlier
            // would throw.
            InitializeComponent();



            // Each list runs its command only when its selection changes, so all four start with
            // nothing selected.
            CircularsList.SelectedItem = null;
            CircularsListSearch.SelectedItem = null;
            deList.SelectedItem = null;
            DecisionsListSearch.SelectedItem = null;




        }
    }
}
