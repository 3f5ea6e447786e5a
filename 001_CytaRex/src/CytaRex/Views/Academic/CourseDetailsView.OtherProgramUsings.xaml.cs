using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;
using CytaRex.Models.Azure;
using CytaRex.Services.Common;
using CytaRex.ViewModels.Academic;
using CytaRex.ViewModels.Student;
using CytaRex.ViewModels.Tasks;

namespace CytaRex.Views.Academic
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CourseDetailsView : ContentPage, INotifyPropertyChanged
    {
 
    }
}
