using System.Globalization;
using System.Text.RegularExpressions;

namespace DORLALIA.Helpers.Extensions
{
    public static class StringExtensions
    {

        /// <summary>
        /// void all non-numeric characters from a string and returns a string of
        /// numeric characters only
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string RemoveNonNumericValues(this string number) => Regex.Replace(number, @"[^0-9]", string.Empty);


        /// <summary>
        /// returns a string or null if there is no string available
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string NullIfEmpty(this string value) => string.IsNullOrEmpty(value?.Trim()) ? null : value.Trim();

        /// <summary>
        /// Null becomes empty text; anything else is trimmed.
        /// </summary>
        public static string EmptyIfNull(this string value) => value is null ? string.Empty : value.Trim();
        /// <summary>
        /// Null or malformed text becomes Guid.Empty, so failure and a real empty GUID look the
        /// same.
        /// </summary>
        public static Guid ToGuid(this string s)
        {
            var gd = System.Guid.Empty;
            try
            {
                if (!System.Guid.TryParse(s, out gd))
                    gd = Guid.Empty; // on failure, we just set it to empty
            }
            catch (Exception)
            {
                gd = Guid.Empty;
            }
            return gd;
        }
        /// <summary>
        /// Unlike ToGuid, failed parsing gives null; text for an all-zero GUID still returns
        /// Guid.Empty.
        /// </summary>
        public static Guid? ToNullableGuid(this string s)
        {
            Guid? gd = null;
            var guid = Guid.Empty;
            try
            {
                if (!Guid.TryParse(s, out guid))
                    gd = null; // on failure, we just set it to empty
                else
                    gd = guid;
            }
            catch (Exception)
            {
                gd = null;
            }
            return gd;
        }
        public static string ToTitleCase(this string source) => ToTitleCase(source, null);
        public static string ToTitleCase(this string source, CultureInfo? culture)
        {
            culture = culture ?? CultureInfo.CurrentUICulture;
            // Lowercasing first means all-caps words are title-cased too, so "NASA" becomes
            // "Nasa".
            return culture.TextInfo.ToTitleCase(source.ToLower());
        }
    }
}
