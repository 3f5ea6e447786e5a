/*
 * Resolves localized text for XAML markup. Text is the resource key, looked up with
 * CultureInfo.CurrentCulture in the named resource set of this assembly, or in the Messages set
 * when none is named.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex {
	[ContentProperty ("Text")]
	public class TranslateExtension : IMarkupExtension {

		const string DefaultResourceId = "CytaRex.Localization.Messages";

		public string ResourceId { get; set; }

		public string Text { get; set; }

		public object ProvideValue (IServiceProvider serviceProvider)
		{
			// The default is stored back into ResourceId, so later reads return the Messages set.
			if (ResourceId == null)
				ResourceId = DefaultResourceId;

			if (Text == null)
				return null;

			var resourceManager = new ResourceManager (ResourceId, typeof (TranslateExtension).GetTypeInfo ().Assembly);
			return resourceManager.GetString (Text, CultureInfo.CurrentCulture);
		}
	}
}
