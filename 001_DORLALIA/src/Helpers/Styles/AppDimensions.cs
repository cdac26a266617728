namespace DORLALIA.Helpers.Styles
{
    public static class AppDimensions
    {
        /// <summary>
        /// Font sizes are in platform-independent units.
        /// </summary>
        public static double LabelFontSize { get; } = 16;
        public static double EntryFontSize { get; } = 18;
    }
}
