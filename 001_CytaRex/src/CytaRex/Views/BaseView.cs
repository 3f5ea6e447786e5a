/*
 * Gives pages a Shell back button that returns straight to the navigation root. It also counts
 * calls to RequestAppReview toward a single store review prompt. The count and a done flag are
 * read from Settings and written back to it.
 */
using CytaRex.Helpers;
using CytaRex.Services.Common;
using Plugin.StoreReview;
using Xamarin.Forms;

namespace CytaRex.Views
{
    public class BaseView : ContentPage
    {
        public BaseView()
        {
            try
            {
                // Any exception from setting up the back button goes to ExceptionHandler, so the
                // page is still built.
                Shell.SetBackButtonBehavior(this, new BackButtonBehavior
                {
                    Command = new Command(async () =>
                    {
                        await Shell.Current.Navigation.PopToRootAsync();
                    }),
                    IconOverride = "back.png"
                });
            }
            catch(System.Exception ex)
            {
                ExceptionHandler.ExcCatch(ex);
            }
        }
        
               
        public async System.Threading.Tasks.Task RequestAppReview()
        {
            int usage = Settings.Usage;
            // Once RR is 1, counting stops and Usage is written back unchanged.
            if (Settings.RR == 0)
            {
                usage += 1;
                
                // If the stored usage is 99, it becomes 100 and the prompt shows. If the user
                // declines, usage resets to 0, so the next prompt needs another 100 calls.
                if (usage == 100)
                {
                    if (await Application.Current.MainPage.DisplayAlert(" ", "   فضلًا شارك معنا تقييم التطبيق    ", "موافق", "لاحقًا"))
                    {
                        Settings.RR = 1;

                        if (CrossStoreReview.IsSupported)
                        {
                            await CrossStoreReview.Current.RequestReview(false);
                        }
                        else if (Device.RuntimePlatform == Device.Android)
                        {
                            CrossStoreReview.Current.OpenStoreListing("com.peldador.cytarex");
                        }
                        else if (Device.RuntimePlatform == Device.iOS)
                        {
                            CrossStoreReview.Current.OpenStoreListing("623874535");
                        }
                        // Returning here skips saving, so Usage keeps its old value.
                        return;
                    }
                    else
                    {
                        usage = 0;
                    }
                }
            }

            Settings.Usage = usage;
        }
    }

    }
