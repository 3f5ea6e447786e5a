namespace CytaRex.Views.Employee
{
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ElectronicFormsView : BaseView
    {
    }
}
