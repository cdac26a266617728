/*
 * Gives shared code Android's default label font, and converts between device-independent units
 * and physical pixels using the display density.
 */
using Android.App;
using Android.Widget;
using DORLALIA.Services.Common;

namespace DORLALIA.Platforms.Android.Services.Common
{
    public class NativeResourceProvider : INativeResourceProvider
    {
        private static string DefaultFontFamily = "sans-serif";

        public string GetDefaultLabelFontFamilyName()
            => DefaultFontFamily;

        public double GetDefaultLabelFontSize()
        {
            // A throwaway TextView supplies the platform default text size in pixels, and dividing
            // by density gives units, e.g. 42 px at density 3 gives 14.
            using (var textView = new TextView(global::Android.App.Application.Context))
            {
                var density = global::Android.App.Application.Context.Resources.DisplayMetrics.Density;

                return textView.TextSize / density;
            }
        }

        public double ToPlatformPixels(double dip)
        {
            var density = global::Android.App.Application.Context.Resources.DisplayMetrics.Density;

            // E.g. 10 units at density 2.75 is 27.5 pixels; FromPlatformPixels reverses this.
            return dip * density;
        }

        public double FromPlatformPixels(double px)
        {
            var density = global::Android.App.Application.Context.Resources.DisplayMetrics.Density;

            return px / density;
        }
    }
}
