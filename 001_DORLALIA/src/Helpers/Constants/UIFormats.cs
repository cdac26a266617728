/*
 * Holds settable .NET date and time format strings used for display.
 */
namespace DORLALIA.Helpers.Constants
{
    public static class UIFormats
    {
        public static string DefaultDateYearFirstFormat { get; set; } = "yyyy/MM/dd";
        public static string DefaultDateFormat { get; set; } = "MM/dd/yyyy";
        public static string DefaultTimeFormat { get; set; } = "HH:mm";
        /// <summary>
        /// Composed once at initialization from the two defaults, giving "MM/dd/yyyy HH:mm"; later
        /// changes to either part do not update it.
        /// </summary>
        public static string DefaultDateTimeFormat { get; set; } = DefaultDateFormat + " " + DefaultTimeFormat;
        public static string DefaultTimeOfDayFormat { get; set; } = "hh:mm";
        public static string DateFormatShort { get; set; } = "MM/dd";
        public static string DateFormatLongDay { get; set; } = "dddd, MMMM dd yyyy";
    }
}
