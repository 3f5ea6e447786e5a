/*
 * Gathers an email address and a `Whom` value on a Xamarin.Forms page and passes them to
 * `SalaryViewModel.SubmitSalary`. The constructor creates the view model before building the XAML,
 * then logs a view event to App Center Analytics. Any failure is routed to `ExceptionHandler`. The
 * send handler checks its inputs in order, shows the `isLoading` overlay while it awaits the
 * submission, and reports the outcome in an alert.
 */
using CytaRex.Services.Common;
using CytaRex.ViewModels.Employee;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Views.Employee
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalaryStatmentView : BaseView
    {
        /// <summary>
        /// Created once per page instance and reused for every send.
        /// </summary>
        ViewModels.Employee.SalaryViewModel salaryVM;
        public SalaryStatmentView()
        {
            try
            {
                salaryVM = new ViewModels.Employee.SalaryViewModel();
                InitializeComponent();

                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("SalaryStatmentView-View");
            }
            catch (Exception exc)
            {
                ExceptionHandler.ExcCatch(exc);
            }
        }

        /// <summary>
        /// Being async void, its exceptions cannot reach the caller, so the handler catches them
        /// itself.
        /// </summary>
        private async void SendSalary(object sender, EventArgs e)
        {
            try
            {
                if(string.IsNullOrEmpty(Email1.Text))
                {
                    await DisplayAlert(" ", "الرجاء ادخال البريد الالكتروني", "OK");
                    return;
                }

                if (!System.Text.RegularExpressions.Regex.Match(Email1.Text, @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$").Success)
                {
                    await DisplayAlert(" ", "الرجاء ادخال بريد الكتروني صحيح", "OK");
                    return;
                }


              
                if (string.IsNullOrEmpty(Whom.Text))
                {
                    await DisplayAlert(" ", "الرجاء ادخال الجهه", "OK");
                    return;
                }

                isLoading.IsVisible = true;

                // The overlay stays visible until the result alert is dismissed.
                if (await salaryVM.SubmitSalary(Email1.Text, Whom.Text))
                {
                    await DisplayAlert(" ", "تم الارسال ", "OK");
                    isLoading.IsVisible = false;
                }
                else
                {
                    await DisplayAlert(" ", "لم يتم الارسال ", "OK");
                    isLoading.IsVisible = false;
                }

            }
            catch (Exception exc)
            {
                // An exception thrown by SubmitSalary lands here; the loading overlay is hidden
                // so the form can be used again.
                isLoading.IsVisible = false;
                ExceptionHandler.ExcCatch(exc);
            }
        }
    }
}
