/*
 * Computes integer sizes and offsets for a scanner view and a button below it from screen size and
 * device idiom, recomputed on each read.
 */
using DORLALIA.Helpers.RuntimeDeviceInfo;
using DORLALIA.Helpers.Styles.Base;
using System.Drawing;

namespace DORLALIA.Helpers.Styles.Entry
{
    public static class ScannerDimensions
    {
        static int _scannerHeight => 300;
        static int _scannerWidth => (int)(AppDevice.IsTabletDevice ? 450 : BaseDimensions.ScreenWidth - 30);

        /// <summary>
        /// A screen height of 800 gives (800 + 300) / 2 + 20 = 570, which ButtonMargin uses as the
        /// top margin.
        /// </summary>
        static int _buttonTop => (int)((BaseDimensions.ScreenHeight + _scannerHeight) / 2) + 20;

        static int _buttonHeight { get; } = 100;

        public static Rectangle ScannerBounds => new Rectangle(1, 1, _scannerWidth, _scannerHeight);

        public static Rectangle ButtonBounds => new Rectangle(1, 1, 250, 100);

        public static Microsoft.Maui.Thickness ButtonMargin => new Microsoft.Maui.Thickness(0, _buttonTop, 0 , 0);

    }
}
