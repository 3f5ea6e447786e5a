using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Employee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeInfoView : BaseView
    {
	}
}
