/*
 * Contract for opening a given link in a web browser.
 */
namespace PELDADOR.Interfaces.Helpers
{
    public interface IWebBrowserService
    {
        void LaunchWebBrowser(string link);
    }
}
