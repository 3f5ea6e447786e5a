/*
 * Declares a Grid subclass that adds nothing to Grid's behavior.
 */
using Xamarin.Forms;

namespace CytaRex.CustomViews
{
	public class KeyboardView : Grid
	{
		public KeyboardView()
		{
		}
	}
}
