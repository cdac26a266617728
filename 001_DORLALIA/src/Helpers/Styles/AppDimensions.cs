namespace DORLALIA.Helpers.Constants
{
    public static class AppDimensions
    {
        /// <summary>
        /// Font sizes are in platform-independent units.
        /// </summary>
        public static double LabelFontSize { get; } = 16;
        public static double EntryFontSize { get; } = 18;
        public static double LargeFontSize { get; } = 20;
        public static double ListItemTextFontSize { get; } = 16;

        public static Thickness SearchBarWrapperPadding { get; } = new Thickness(5, 0);

        /// <summary>
        /// Screen size in device-independent units.
        /// </summary>
        public static double ScreenWidth => DeviceDisplay.Current.MainDisplayInfo.Width / DeviceDisplay.Current.MainDisplayInfo.Density;
        public static double ScreenHeight => DeviceDisplay.Current.MainDisplayInfo.Height / DeviceDisplay.Current.MainDisplayInfo.Density;

        public static Thickness ZeroPadding { get; } = new Thickness(0);
    }
}
