/*
 * Holds the app's colour palette as static Color values that pages and styles read by name. Base
 * colours are get-only properties set once. The status bar, default button and navigation bar
 * colours are computed aliases of the background and theme colours, so they always match them. The
 * scanner and report colours are public static fields rather than properties, so any code can
 * reassign them at run time.
 */
using Xamarin.Forms;

namespace DORLALIA.Helpers.Styles
{
    public static class AppColors
    {
        public static Color AppThemeColor { get; } = Color.FromHex("#027751");
        public static Color AppAccentColor { get; } = Color.FromHex("#0BC5E6");
        public static Color AppBackground { get; } = Color.FromHex("#E3F1ED");
        public static Color AppEntryText { get; } = Color.Black;
        public static Color AppText { get; } = Color.Black;
        public static Color BottomBorderColor { get; } = Color.FromRgb(176, 176, 176);
        public static Color DefaultButtonText { get; } = Color.White;
        public static Color DefaultButtonDisabledText { get; } = Color.FromHex("#808080");
        public static Color Separator { get; } = Color.FromHex("#E0E0E0");

        public static Color AndroidStatusBar => AppBackground;

        public static Color DefaultButtonColor => AppThemeColor;

        public static Color NavBarBackground => AppThemeColor;

        public static Color NavBarText => Color.White;

        public static Color Placeholder => Color.FromHex("#c0c0c0");

        public static Color SecondaryButtonColor => Color.LightGray;

        public static Color SecondaryButtonText => Color.Black;

        // --
        // -- Scanner Colors
        // --
        public static Color ScannerNavigation = Color.Red;
        /// <summary>
        /// Unlike the properties above, these are writable fields, so a change made anywhere
        /// affects every later reader.
        /// </summary>
        public static Color ScannerText = Color.White;
        public static Color ScannerToolbarItemSelected = Color.Gold;
        public static Color ScannerUnderline = Color.White;
        /// <summary>
        /// Red at 0.75 alpha, so the view beneath stays partly visible through the line.
        /// </summary>
        public static Color ScannerMidPageLineRed = Color.FromRgba(255, 0, 0, 0.75);
        public static Color ScannerMidPageLineGreen = Color.FromHex("#00b200");
        public static Color ScannerTopAndBottomTransparentDecoration = Color.FromRgba(0.6, 0.6, 0.6, 0.6);

        // --
        // -- Report Colors
        // --
        public static Color ReportInSuccess = Color.FromHex("#e3efe1");
        public static Color ReportOutSuccess = Color.FromHex("#ff8080");
    }
}
