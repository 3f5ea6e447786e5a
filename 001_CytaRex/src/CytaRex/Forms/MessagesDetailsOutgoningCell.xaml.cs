/*
 * Code-behind for an ahead-of-time compiled XAML list cell whose constructor only builds its
 * markup-defined view.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace CytaRex.Forms
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class MessagesDetailsOutgoningCell : ViewCell
  {
    public MessagesDetailsOutgoningCell()
    {
      this.InitializeComponent();
    }
  }
}
