/*
 * Starts the app through PhoneDriver and checks its root wiring. Application.Current.MainPage must
 * be XamarinApplication.MDPage with MainView showing first. The side menu must list FAQs and open
 * the news list, and Back must return to MainView.
 */
using CytaRex.Forms;
using CytaRex.Localization;
using PELDADOR.Forms;
using Xamarin.Forms;
using Xunit;

namespace CytaRex.Tests
{
    [Collection("phone")]
    public class StartTests
    {
        [Fact]
        public void MainActivityShowsMainViewAndTheMenuOpensTheNews()
        {
            var phone = new PhoneDriver();

            Assert.Same(XamarinApplication.MDPage, Application.Current.MainPage);
            Assert.IsType<MainView>(phone.Activity.CurrentPage);
            Assert.Contains(Messages.FAQs, phone.Menu());

            phone.Do(Messages.news);
            Assert.IsType<NewsListView>(phone.Activity.CurrentPage);
            phone.Back();
            Assert.IsType<MainView>(phone.Activity.CurrentPage);
        }
    }
}
