/*
 * Contract for pushing a ContentPage normally or modally, and for popping the current one.
 */
using Xamarin.Forms;

namespace CytaRex
{
	public interface IFormNavigation
	{
		void PushForm(ContentPage page);

		void PushModalForm(ContentPage page);

		void popViewController();
	}
}
