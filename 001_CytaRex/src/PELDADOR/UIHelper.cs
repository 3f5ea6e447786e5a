/*
 * Cuts an InputView's text to at most numOfCharacters; null text or text within the limit is left
 * alone, and a sender that is not an InputView makes the cast throw.
 */
using Xamarin.Forms;

namespace PELDADOR
{
    public static class UIHelper
    {
        public static void LimitEntryToNumOfCharacters(object sender, int numOfCharacters)
        {
            var input = (InputView)sender;
            if (input.Text != null && input.Text.Length > numOfCharacters)
                input.Text = input.Text.Substring(0, numOfCharacters);
        }
    }
}
