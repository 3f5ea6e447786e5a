/*
 * Declares three Xamarin.Forms subclasses: a label and a master-detail page with empty
 * constructors, and a web view with a bindable string Uri property.
 */
using Xamarin.Forms;
using XLabs.Forms.Controls;

namespace CytaRex.CustomViews {
    public class AutoDetectedLabel : ExtendedLabel
    {
        public AutoDetectedLabel()
        {
        }
    }


	public class CustomeMasterDetail : MasterDetailPage
	{
		public CustomeMasterDetail()
		{
		}
	}

	public class CustomWebView : WebView
	{
		/// <summary>
		/// Registers Uri with a null default; the property wrapper below reads and writes through
		/// it.
		/// </summary>
		public static readonly BindableProperty UriProperty = BindableProperty.Create<CustomWebView, string>(p => p.Uri, default(string));
		public string Uri
		{
			get { return (string)GetValue(UriProperty); }
			set { SetValue(UriProperty, value); }
		}
	}


}
