/*
 * Declares an empty view model with no state and only a parameterless constructor.
 */
using Xamarin.Forms;
using static PELDADOR.Helpers.StudentServicesHelper;
using PELDADOR.Models;
using CytaRex.Localization;
using Xamarin.Essentials;

namespace CytaRex
{
    public class StudentCardViewModel
    {
        public StudentCardViewModel()
        {

        }
    }
}
