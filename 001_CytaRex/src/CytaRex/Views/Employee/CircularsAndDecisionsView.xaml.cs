/*
 * Sets up a page that binds a new view model, shares one item template per list pair and starts
 * all four lists unselected.
 */
using CytaRex.ViewModels.Employee;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Employee

{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircularsAndDecisionsView : BaseView
    {
        public CircularsAndDecisionsView()
        {
            InitializeComponent();
            BindingContext = new CircularsAndDecisionsViewModel();
            // The chained assignment gives the plain and search circular lists the same template.
            CircularsList.ItemTemplate = CircularsListSearch.ItemTemplate = TopicItemTemplate;
            deList.ItemTemplate = DecisionsListSearch.ItemTemplate = GeneralItemTemplate;



            CircularsList.SelectedItem = null;
            CircularsListSearch.SelectedItem = null;
            deList.SelectedItem = null;
            DecisionsListSearch.SelectedItem = null;




        }
    }
}
