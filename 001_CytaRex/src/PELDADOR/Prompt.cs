/*
 * Declares only a private enum with the single member Alert.
 */
using CytaRex.Localization;
using Xamarin.Forms;

namespace PELDADOR
{
	public class Prompt
	{
		private enum PromptType
		{
			Alert
		};
	}
}
