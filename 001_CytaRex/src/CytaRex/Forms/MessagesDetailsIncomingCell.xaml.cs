/*
 * Defines a list cell whose layout comes from its companion XAML, which is compiled at build time.
 */
namespace CytaRex.Forms {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessagesDetailsIncomingCell : ViewCell {

        public MessagesDetailsIncomingCell()
        {
            // Builds the views declared in XAML; without this call the cell renders empty.
            this.InitializeComponent();
        }
    }
}
