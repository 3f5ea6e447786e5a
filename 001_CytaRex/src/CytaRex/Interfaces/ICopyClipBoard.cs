/*
 * Declares a single operation that copies given text to the clipboard.
 */
namespace CytaRex.Interfaces
{
    public interface ICopyClipBoard
    {
        void CopyToClipboard(string text);
    }
}
