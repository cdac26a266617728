/*
 * Extension methods that turn DateTime values into display text and convert to and from Unix
 * seconds. ToTimeZoneAbbreviation maps the value's formatted UTC offset plus a chosen region to an
 * abbreviation. AsTimeAgo turns the distance from the current UTC time into a relative phrase
 * through StringUtil.SingularOrPlural. ToDateTime and ToUnixTimeSeconds both measure against the
 * same UTC epoch field. The two Remake overloads rebuild a value by printing it as text and
 * parsing it again.
 */
using DORLALIA.Helpers.Enums;
using DORLALIA.Helpers.Utility;
using System;
using System.Linq;

namespace DORLALIA.Helpers.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// The Unix epoch, midnight UTC.
        /// </summary>
        static DateTime _unixEpoch = new(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Looks up the offset text first, then the location. When the pair has no entry, or the
        /// location branch is an explicit empty case, the offset text survives and gets the "UTC"
        /// prefix. Abbreviations are not unique: "AST" comes from "+03:00" with Asia and from
        /// "-04:00" with Atlantic or NorthAmerica, and "IST", "CST", "ADT", "PST" and "EST" repeat
        /// too, so the result cannot be turned back into an offset. The location defaults to
        /// NorthAmerica.
        /// </summary>
        public static string ToTimeZoneAbbreviation(this DateTime dateTime, TimeZoneLocation location = TimeZoneLocation.NorthAmerica)
        {
            // "zzz" gives a signed hours-and-minutes offset such as "-05:00" or "+05:30". The case
            // labels below must match that text exactly, so an unlisted offset such as "+09:45"
            // skips the switch and ends as "UTC+09:45".
            string timeZoneOffset = dateTime.ToString("zzz");
            switch (timeZoneOffset)
            {
                // Zero offset: Military yields "Z", Atlantic "AZOST", and the four other listed
                // regions "GMT"; a region such as Asia or Pacific falls out as "UTC+00:00".
                case "+00:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Atlantic: timeZoneOffset = "AZOST"; break;
                        case TimeZoneLocation.Africa: timeZoneOffset = "GMT"; break;
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "GMT"; break;
                        case TimeZoneLocation.Europe: timeZoneOffset = "GMT"; break;
                        case TimeZoneLocation.Antarctica: timeZoneOffset = "GMT"; break;
                        // Military letters run through the positive offsets from "A" at +01:00 to
                        // "M" at +12:00, skipping "J", and through the negative ones from "N" at
                        // -01:00 to "Y" at -12:00. Fractional offsets and +13:00 and +14:00 have
                        // no letter.
                        case TimeZoneLocation.Military: timeZoneOffset = "Z"; break;
                    }
                    break;
                case "-01:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Atlantic: timeZoneOffset = "AZOT"; break;
                        case TimeZoneLocation.Africa: timeZoneOffset = "CVT"; break;
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "EGT"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "N"; break;
                    }
                    break;
                // Only Military, Europe and Africa are listed, so NorthAmerica, the default
                // location, gives "UTC+01:00" here.
                case "+01:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Military: timeZoneOffset = "A"; break;
                        case TimeZoneLocation.Europe: timeZoneOffset = "CET"; break;
                        case TimeZoneLocation.Africa: timeZoneOffset = "CET"; break;
                    }
                    break;
                // Example: a "-02:00" value with NorthAmerica gives "PMDT", while Europe gives
                // "UTC-02:00".
                case "-02:00":
                    switch (location)
                    {
                        case TimeZoneLocation.SouthAmerica: timeZoneOffset = "BRST"; break;
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "PMDT"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "O"; break;
                    }
                    break;
                // Only NorthAmerica maps this half-hour offset; every other location returns
                // "UTC-02:30".
                case "-02:30":
                    switch (location)
                    {
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "NDT"; break;
                    }
                    break;
                // Asia gets "IST" here and again at "+05:30", so the same location yields the same
                // text for two different offsets.
                case "+02:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Military: timeZoneOffset = "B"; break;
                        case TimeZoneLocation.Africa: timeZoneOffset = "CAT"; break;
                        case TimeZoneLocation.Europe: timeZoneOffset = "EET"; break;
                        case TimeZoneLocation.Antarctica: timeZoneOffset = "CEST"; break;
                        case TimeZoneLocation.Asia: timeZoneOffset = "IST"; break;
                    }
                    break;
                case "-03:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Atlantic: timeZoneOffset = "ADT"; break;
                        case TimeZoneLocation.Antarctica: timeZoneOffset = "ROTT"; break;
                        case TimeZoneLocation.SouthAmerica: timeZoneOffset = "AMST"; break;
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "PMST"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "P"; break;
                        // An explicit empty case behaves exactly like an unlisted location:
                        // Pacific at this offset returns "UTC-03:00".
                        case TimeZoneLocation.Pacific: break;
                    }
                    break;
                // NorthAmerica is the only location with an entry here; others give "UTC-03:30".
                case "-03:30":
                    switch (location)
                    {
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "NST"; break;
                    }
                    break;
                // Asia's "AST" here is the same text that Atlantic and NorthAmerica get at
                // "-04:00".
                case "+03:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Asia: timeZoneOffset = "AST"; break;
                        case TimeZoneLocation.Antarctica: timeZoneOffset = "SYOT"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "C"; break;
                        case TimeZoneLocation.IndianOcean: timeZoneOffset = "EAT"; break;
                        case TimeZoneLocation.Europe: timeZoneOffset = "EEST"; break;
                    }
                    break;
                case "+03:30":
                    switch (location)
                    {
                        case TimeZoneLocation.Asia: timeZoneOffset = "IRST"; break;
                    }
                    break;
                // Atlantic and NorthAmerica both map to "AST", and Pacific is listed only to fall
                // through to "UTC-04:00".
                case "-04:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Atlantic: timeZoneOffset = "AST"; break;
                        case TimeZoneLocation.Caribbean: timeZoneOffset = "CDT"; break;
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "AST"; break;
                        case TimeZoneLocation.SouthAmerica: timeZoneOffset = "AMT"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "Q"; break;
                        // Pacific leaves the offset text unchanged, so the result is "UTC-04:00".
                        case TimeZoneLocation.Pacific: break;
                    }
                    break;
                case "+04:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Asia: timeZoneOffset = "ADT"; break;
                        case TimeZoneLocation.Africa: timeZoneOffset = "MUT"; break;
                        case TimeZoneLocation.Europe: timeZoneOffset = "MSD"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "D"; break;
                    }
                    break;
                case "+04:30":
                    switch (location)
                    {
                        case TimeZoneLocation.Asia: timeZoneOffset = "AFT"; break;
                    }
                    break;
                // NorthAmerica and CentralAmerica share "EST", and Pacific maps to "EASST" at this
                // offset.
                case "-05:00":
                    switch (location)
                    {
                        case TimeZoneLocation.SouthAmerica: timeZoneOffset = "PET"; break;
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "EST"; break;
                        case TimeZoneLocation.CentralAmerica: timeZoneOffset = "EST"; break;
                        case TimeZoneLocation.Caribbean: timeZoneOffset = "CIST"; break;
                        case TimeZoneLocation.Pacific: timeZoneOffset = "EASST"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "R"; break;
                    }
                    break;
                case "+05:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Asia: timeZoneOffset = "PKT"; break;
                        case TimeZoneLocation.IndianOcean: timeZoneOffset = "TFT"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "E"; break;
                        case TimeZoneLocation.Antarctica: timeZoneOffset = "MAWT"; break;
                    }
                    break;
                // Only Asia is mapped; Europe at this offset, for example, gives "UTC+05:30".
                case "+05:30":
                    switch (location)
                    {
                        case TimeZoneLocation.Asia: timeZoneOffset = "IST"; break;
                    }
                    break;
                // A quarter-hour offset, matched only for Asia.
                case "+05:45":
                    switch (location)
                    {
                        case TimeZoneLocation.Asia: timeZoneOffset = "NPT"; break;
                    }
                    break;
                // The "CST" for NorthAmerica here repeats as Asia's value at "+08:00".
                case "-06:00":
                    switch (location)
                    {
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "CST"; break;
                        case TimeZoneLocation.Pacific: timeZoneOffset = "EAST"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "S"; break;
                    }
                    break;
                case "+06:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Asia: timeZoneOffset = "ALMT"; break;
                        case TimeZoneLocation.Antarctica: timeZoneOffset = "VOST"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "F"; break;
                        case TimeZoneLocation.IndianOcean: timeZoneOffset = "IOT"; break;
                    }
                    break;
                case "+06:30":
                    switch (location)
                    {
                        case TimeZoneLocation.IndianOcean: timeZoneOffset = "CCT"; break;
                        case TimeZoneLocation.Asia: timeZoneOffset = "MMT"; break;
                    }
                    break;
                // Only NorthAmerica and Military are listed, so Pacific at this offset returns
                // "UTC-07:00".
                case "-07:00":
                    switch (location)
                    {
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "MST"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "T"; break;
                    }
                    break;
                case "+07:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Australia: timeZoneOffset = "CXT"; break;
                        case TimeZoneLocation.Antarctica: timeZoneOffset = "DAVT"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "G"; break;
                        case TimeZoneLocation.Asia: timeZoneOffset = "ICT"; break;
                        // Atlantic is listed without a value and ends as "UTC+07:00".
                        case TimeZoneLocation.Atlantic: break;
                    }
                    break;
                // NorthAmerica and Pacific both produce "PST".
                case "-08:00":
                    switch (location)
                    {
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "PST"; break;
                        case TimeZoneLocation.Pacific: timeZoneOffset = "PST"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "U"; break;
                    }
                    break;
                case "+08:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Australia: timeZoneOffset = "AWST"; break;
                        case TimeZoneLocation.Asia: timeZoneOffset = "CST"; break;
                        case TimeZoneLocation.Antarctica: timeZoneOffset = "CAST"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "H"; break;
                        case TimeZoneLocation.Atlantic: break;
                    }
                    break;
                case "+08:30":
                    switch (location)
                    {
                        case TimeZoneLocation.Asia: timeZoneOffset = "PYT"; break;
                    }
                    break;
                case "+08:45":
                    switch (location)
                    {
                        case TimeZoneLocation.Australia: timeZoneOffset = "ACWST"; break;
                    }
                    break;
                case "-09:00":
                    switch (location)
                    {
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "AKST"; break;
                        case TimeZoneLocation.Pacific: timeZoneOffset = "GAMT"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "V"; break;
                    }
                    break;
                case "-09:30":
                    switch (location)
                    {
                        case TimeZoneLocation.Pacific: timeZoneOffset = "MART"; break;
                    }
                    break;
                // Example: a "+09:00" value with Asia returns "JST", and with Europe returns
                // "UTC+09:00".
                case "+09:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Asia: timeZoneOffset = "JST"; break;
                        case TimeZoneLocation.Australia: timeZoneOffset = "AWDT"; break;
                        case TimeZoneLocation.Pacific: timeZoneOffset = "PWT"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "I"; break;
                    }
                    break;
                case "+09:30":
                    switch (location)
                    {
                        case TimeZoneLocation.Australia: timeZoneOffset = "ACST"; break;
                    }
                    break;
                case "-10:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Pacific: timeZoneOffset = "CKT"; break;
                        case TimeZoneLocation.NorthAmerica: timeZoneOffset = "HST"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "W"; break;
                    }
                    break;
                // Five locations have abbreviations here; Atlantic is named only to fall through
                // to "UTC+10:00".
                case "+10:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Asia: timeZoneOffset = "YAKST"; break;
                        case TimeZoneLocation.Australia: timeZoneOffset = "AEST"; break;
                        case TimeZoneLocation.Pacific: timeZoneOffset = "PGT"; break;
                        case TimeZoneLocation.Antarctica: timeZoneOffset = "DDUT"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "K"; break;
                        case TimeZoneLocation.Atlantic: break;
                    }
                    break;
                case "+10:30":
                    switch (location)
                    {
                        case TimeZoneLocation.Australia: timeZoneOffset = "ACDT"; break;
                    }
                    break;
                case "-11:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Pacific: timeZoneOffset = "SST"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "X"; break;
                    }
                    break;
                case "+11:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Australia: timeZoneOffset = "AEDT"; break;
                        case TimeZoneLocation.Pacific: timeZoneOffset = "BST"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "L"; break;
                        case TimeZoneLocation.Asia: timeZoneOffset = "MAGT"; break;
                    }
                    break;
                case "-12:00":
                    switch (location)
                    {
                        // "AoE" is the one mixed-case result; it has no sign, so no prefix is
                        // added.
                        case TimeZoneLocation.Pacific: timeZoneOffset = "AoE"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "Y"; break;
                    }
                    break;
                // The most crowded positive offset, with five mapped regions plus an Atlantic
                // fall-through to "UTC+12:00".
                case "+12:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Asia: timeZoneOffset = "ANAST"; break;
                        case TimeZoneLocation.Australia: timeZoneOffset = "NFDT"; break;
                        case TimeZoneLocation.Antarctica: timeZoneOffset = "NZST"; break;
                        case TimeZoneLocation.Pacific: timeZoneOffset = "FJT"; break;
                        case TimeZoneLocation.Military: timeZoneOffset = "M"; break;
                        case TimeZoneLocation.Atlantic: break;
                    }
                    break;
                // A quarter-hour offset matched only for Pacific.
                case "+12:45":
                    switch (location)
                    {
                        case TimeZoneLocation.Pacific: timeZoneOffset = "CHAST"; break;
                    }
                    break;
                // No Military letter exists for this offset, so Military gives "UTC+13:00".
                case "+13:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Pacific: timeZoneOffset = "FJST"; break;
                        case TimeZoneLocation.Antarctica: timeZoneOffset = "NZDT"; break;
                    }
                    break;
                case "+13:45":
                    switch (location)
                    {
                        case TimeZoneLocation.Pacific: timeZoneOffset = "CHADT"; break;
                    }
                    break;
                // The highest offset listed; only Pacific maps it.
                case "+14:00":
                    switch (location)
                    {
                        case TimeZoneLocation.Pacific: timeZoneOffset = "LINT"; break;
                    }
                    break;
            }
            // add the utc offset to the string to make it more user friendly
            if (timeZoneOffset.Contains('+') || timeZoneOffset.Contains("-"))
                timeZoneOffset = "UTC" + timeZoneOffset;
            // None of the abbreviations contains a sign, so only unmatched text gets the prefix.
            // For example, "-05:00" with NorthAmerica returns "EST", and "-05:00" with Asia
            // returns "UTC-05:00".
            return timeZoneOffset;
        }
        /// <summary>
        /// Takes DateTime.UtcNow minus the input with Subtract, which ignores Kind, so the input is
        /// read as a UTC time and a local value is off by the local offset. Each band passes the
        /// whole component of its unit: 90 seconds has TotalMinutes 1.5 and Minutes 1, so
        /// SingularOrPlural receives 1.
        /// </summary>
        public static string AsTimeAgo(this DateTime dateTime)
        {
            string result = "";

            var timeSpan = DateTime.UtcNow.Subtract(dateTime);

            // A future input gives a negative span, which is also at most 10, so it reads "just
            // now".
            if (timeSpan.TotalSeconds <= 10)
            {
                result = "just now";
            }
            else if (timeSpan.TotalSeconds <= 60)
            {
                // Covers spans above 10 and up to 60 seconds; at exactly 60, the Seconds component
                // is 0, so the count passed is 0.
                result = StringUtil.SingularOrPlural(timeSpan.Seconds, "a second ago", "{0} seconds ago");
            }
            else if (timeSpan.TotalMinutes < 60)
            {
                result = StringUtil.SingularOrPlural(timeSpan.Minutes, "a minute ago", "{0} minutes ago");
            }
            else if (timeSpan.TotalHours < 24)
            {
                // Hours is a whole-hour count here, since TotalHours is below 24: 5.8 hours passes
                // 5.
                result = StringUtil.SingularOrPlural(timeSpan.Hours, "an hour ago", "{0} hours ago");
            }
            else if (timeSpan.TotalDays < 30)
            {
                // Days is the whole number of days, so 29.9 days passes 29.
                result = StringUtil.SingularOrPlural(timeSpan.Days, "a day ago", "{0} days ago");
            }
            else if (timeSpan.TotalDays < 365)
            {
                // Months are 30-day blocks by integer division: 30 to 59 days gives 1, and 75 days
                // gives 2.
                result = StringUtil.SingularOrPlural(timeSpan.Days / 30, "a month ago", "{0} months ago");
            }
            else if (timeSpan.TotalDays >= 365)
            {
                // Years are 365-day blocks, so 800 days gives 2; this condition is the complement
                // of the one before, so every span reaching here takes this branch.
                result = StringUtil.SingularOrPlural(timeSpan.Days / 365, "a year ago", "{0} years ago");
            }

            return result;
        }

        /// <summary>
        /// Adds seconds to the UTC epoch, then gives the local time.
        /// </summary>
        public static DateTime ToDateTime(this long unixTimeStamp)
        {
            // AddSeconds throws ArgumentOutOfRangeException when the result leaves DateTime's
            // range. A negative stamp such as -86400 gives one day before the epoch, before the
            // local shift.
            return _unixEpoch.AddSeconds(unixTimeStamp).ToLocalTime();
        }

        public static long ToUnixTimeSeconds(this DateTime dateTime)
        {
            // ToUniversalTime treats Unspecified values as local and leaves Utc ones alone.
            // Convert.ToInt64 rounds fractional seconds to the nearest whole, with ties to even,
            // so 1.5 s becomes 2 and 2.5 s also becomes 2.
            return Convert.ToInt64((dateTime.ToUniversalTime() - _unixEpoch).TotalSeconds);
        }

        public static DateTime Remake(this DateTime dateTime)
        {
            // The "/" in the format is the culture's date separator, and TimeOfDay prints like
            // "14:05:09.1234567", keeping the tick fraction when it is non-zero.
            var s = dateTime.ToString("yyyy/MM/dd") + " " + dateTime.TimeOfDay.ToString();
            // TryParse reads the text with the current culture. Text with no offset parses to Kind
            // Unspecified, so a successful parse drops a Utc or Local Kind, while a failed parse
            // returns the input unchanged.
            if (DateTime.TryParse(s, out var o))
                dateTime = o;
            return dateTime;
        }

        public static DateTime? Remake(this DateTime? dateTime)
        {
            // A null input is returned as null; otherwise the same print-and-parse step applies to
            // the held value.
            if (dateTime != null)
            {
                var s = dateTime.Value.ToString("yyyy/MM/dd") + " " + dateTime.Value.TimeOfDay.ToString();
                if (DateTime.TryParse(s, out var o))
                    dateTime = o;
            }
            return dateTime;
        }
    }
}
