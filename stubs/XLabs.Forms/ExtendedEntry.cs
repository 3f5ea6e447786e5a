// Stand-in for XLabs.Forms.Controls.ExtendedEntry (XLabs.Forms, not served): an Entry whose XAlign sets the text alignment.
using Xamarin.Forms;

namespace XLabs.Forms.Controls
{
    public class ExtendedEntry : Entry
    {
        public TextAlignment XAlign
        {
            get => HorizontalTextAlignment;
            set => HorizontalTextAlignment = value;
        }
    }
}
