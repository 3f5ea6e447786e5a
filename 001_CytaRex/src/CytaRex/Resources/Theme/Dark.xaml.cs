/*
 * Loads the dark theme resources; any exception while loading is passed to
 * ExceptionHandler.ExcCatch, so construction still returns.
 */
using CytaRex.Services.Common;
using Xamarin.Forms;

namespace CytaRex.Resources.Theme
{
    public partial class Dark : ResourceDictionary
    {
        public Dark()
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception e)
            {
                ExceptionHandler.ExcCatch(e);
            }
        }
    }
}
