/*
 * XAML markup extension that turns its Text key into the matching string from the app resources,
 * for the culture that the platform ILocalize service reports when the extension is created.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SoltaRen.Interfaces;
using SoltaRen.Resx;

namespace SoltaRen.Utils
{
    // You exclude the 'Extension' suffix when using in Xaml markup
    [ContentProperty("Text")]
    public class Translate : IMarkupExtension
    {
        /// <summary>
        /// Read once per instance, so a later culture change is seen only by extensions created
        /// after it.
        /// </summary>
        readonly CultureInfo ci;
        const string ResourceId = "SoltaRen.Resx.AppResources";

        public Translate()
        {
            // Automatically determine which language to display
            ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
        }

        public string Text { get; set; }

        /// <summary>
        /// A null key gives an empty string, and a key missing from the resources gives the key
        /// itself, so an untranslated Save shows as Save.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
            {
                return "";
            }

            ResourceManager resourceManager = new ResourceManager(ResourceId, typeof(Translate).GetTypeInfo().Assembly);
            var translation = resourceManager.GetString(Text, ci);

            if (translation == null)
            {
                translation = Text; // fallback
            }
            return translation;
        }
    }
}
