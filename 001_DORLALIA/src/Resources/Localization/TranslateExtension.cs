using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;

namespace DORLALIA.Resources.Localization
{
    /// <summary>
    /// The translate extension takes the Text property and checks if it is in AppStrings for a translation.
    /// If there is no translation for the Text, the value is just taken from the Text property.
    /// </summary>
    [ContentProperty(nameof(Text))]
    [AcceptEmptyServiceProvider]
    public class TranslateExtension : IMarkupExtension
    {
        private readonly CultureInfo culture;
        private readonly string ResourceId;

        public string Text {get; set;}

        public TranslateExtension()
        {
            ResourceId = "DORLALIA.Resources.Localization.AppStrings";

            // switch to AppStrings culture for iOS and Android
            if (DeviceInfo.Platform == DevicePlatform.iOS || DeviceInfo.Platform == DevicePlatform.Android)
            {
                // Copied once at construction; a later change to AppStrings.Culture does not reach
                // this instance. On other platforms culture stays null, so lookups use the current UI
                // culture.
                culture = AppStrings.Culture;
            }
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            String ret = String.Empty;

            if (Text != null)
            {
                // A new ResourceManager is built on every call, reading the same resource base
                // name that AppStrings uses from this assembly.
                ResourceManager resources = new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly);

                // If translation is not found in appstrings, just fallback to the string embedded in the Text property
                ret = resources.GetString(Text, culture);
                // GetString returns null for a key that has no entry, so the literal Text becomes
                // the shown value.
                ret ??= Text;
            }

            return ret;
        }
    }
}
