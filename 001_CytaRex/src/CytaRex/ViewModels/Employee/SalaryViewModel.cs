/*
 * Holds bindable Email and Who values and sends a salary statement request through the employee
 * service, returning its boolean result.
 */
using CytaRex.Services.Common;
using CytaRex.Services.Employee;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace CytaRex.ViewModels.Employee
{
    class SalaryViewModel : BaseViewModel
    {

        private string _Email { get; set; }
        public string Email
        {
            get
            {
                return _Email;
            }
            set
            {
                _Email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        private string _Who { get; set; }
        public string Who
        {
            get
            {
                return _Who;
            }
            set
            {
                _Who = value;
                OnPropertyChanged(nameof(Who));
            }
        }

        /// <summary>
        /// Uses its own parameters, not the Email and Who properties. Any exception is logged and
        /// turned into false, so the caller sees a thrown error the same way as a refused request.
        /// </summary>
        public async Task<bool> SubmitSalary(string Email, string Who)
        {

            try
            {

                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("SalaryStatment-Action");
                return await EmployeeServ.sharedHelper().SubmitSalary(Email, Who);

            }
            catch (Exception ex)
            {

                ExceptionHandler.ExcCatch(ex);
                return false;

            }
        }
    }
}
