using DORLALIA.Helpers.Utility;

namespace DORLALIA.Helpers.Extensions
{
    /// <summary>
    /// Helpers for moving GUIDs between text, Guid.Empty and null.
    /// </summary>
    public static class GuidExtensions
    {
        /*
         * It is such a pain to"safely" handle nullable GUIDS
         * and then convert them from string to GUID. So this extension class helps make the
         * go back and forth code much cleaner
         *
         */
        public static Guid FromString(this Guid g, string guidValue)
        {
            var guid = Guid.Empty;
            try
            {
                if (!Guid.TryParse(guidValue, out guid))
                    guid = Guid.Empty; // on failure, we just set it to empty
            }
            catch (Exception)
            {
                guid = Guid.Empty;
            }
            return guid;
        }

        public static string GetGuidOrEmptyString(this Guid? g)
        {
            // A value holding Guid.Empty still prints as zeros here, unlike the non-nullable
            // overload.
            return (g.HasValue) ? g.ToString() : string.Empty;
        }

        public static string GetGuidOrEmptyString(this Guid g)
        {
            // Guid.Empty becomes an empty string.
            return (g != Guid.Empty) ? g.ToString() : string.Empty;
        }

        public static Guid GetGuidOrEmpty(this Guid? g)
        {
            return (g.HasValue) ? g.Value : Guid.Empty;
        }
        public static bool IsNullOrEmpty(this Guid? g)
        {
            // Null and Guid.Empty are both treated as "no value".
            return g == null || g == Guid.Empty;
        }
        public static Guid? NullIfEmpty(this Guid g)
        {
            // Turns Guid.Empty into null so it can be stored as a missing identifier.
            return (g == Guid.Empty) ? null : g;
        }

        public static Guid? NullIfEmpty(this Guid? g)
        {
            return (g == Guid.Empty) ? null : g;
        }
    }

}
