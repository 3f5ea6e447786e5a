/*
 * XAML markup extension that looks up Text in the ResourceId resources, with Messages as the
 * default, for the culture named by the AppLang preference, or Arabic when that preference is
 * unset.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CytaRex.Helpers
{
    // You exclude the 'Extension' suffix when using in Xaml markup
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string ResourceId { get; set; }
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (ResourceId == null)
            {
                ResourceId = "CytaRex.Localization.Messages";
            }
            if (Text == null)
            {
                return null;
            }

            ResourceManager resmgr = new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);
            // Read on each ProvideValue, so a language change affects only values provided
            // afterwards.
            var langName = Preferences.Get("AppLang", "ar");


                var ci = new CultureInfo(langName);

            // ResourceManager falls back through parent cultures to the neutral resources; a key
            // found nowhere yields null.
            return resmgr.GetString(Text, ci);

        }

    }
}
