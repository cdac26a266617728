/*
 * String helpers for display text: bullet characters by nesting level, comma-separated substring
 * search, singular or plural formatting, equality tests, truncation, and removal of line breaks
 * and block tags. ValueOrDefault chains the others. It returns the default for empty input;
 * otherwise it changes case, strips formatting or HTML, and truncates, in that order.
 */
using System;
using System.Linq;
using System.Resources;
using System.Globalization;
using Newtonsoft.Json.Serialization;

namespace DORLALIA.Helpers.Utility
{
    public class StringUtil
    {
        //\u2022 •
        //\u25E6 ◦ 
        //\u2043 ⁃ 
        //\u25CB ○ 
        //\u25AA ▪
        //\u25AB ▫
        //\u25C9 ◉
        //\u25CC ◌
        //\u25CD ◍
        //\u25CE ◎
        //\u00B6 ¶
        //\u271E ✞
        //\u2207 ∇
        //\u25B8 ▸
        //\u25B9 ▹
        
        public enum StringCaseConversion
        {
            None,
            ToLowerCase,
            ToUpperCase,
            ToTitleCase
        }

        /// <summary>
        /// Levels 1 to 9 each get their own bullet; any other level, including 0 or a negative one,
        /// falls back to the level-1 bullet.
        /// </summary>
        public static string BulletForLevel(int level)
        {
            switch (level)
            {
                case 1:
                    return "\u2022";
                case 2:
                    return "\u25E6";
                case 3:
                    return "\u2043";
                case 4:
                    return "\u25CB";
                case 5:
                    return "⦾";
                case 6:
                    return "⦿";
                case 7:
                    return "⁌";
                case 8:
                    return "⁍";
                case 9:
                    return "‣";
                default:
                    return "\u2022";
            }
        }

        /// <summary>
        /// pattern holds comma-separated alternatives, matched case-sensitively and without
        /// trimming, so Contains("red car", "blue,car") is true but "blue, Car" finds nothing. An
        /// empty alternative, as in "a,,b", matches any non-empty text.
        /// </summary>
        public static bool Contains(string text, string pattern)
        {
            if (String.IsNullOrEmpty(text))
                return false;

            var items = pattern.Split(',');
            //using contains to break it up and look for occurrences
            foreach (var item in items)
            {
                if (text.Contains(item))
                    return true;

            }
            return false;
        }

        /// <summary>
        /// The count fills {0} in whichever format is chosen: (1, "{0} item", "{0} items") gives "1
        /// item", and 0 gives "0 items".
        /// </summary>
        public static string SingularOrPlural(int value, string singular, string plural)
        {
            return (value == 1 ? String.Format(singular, value) : String.Format(plural, value));
        }


        /// <summary>
        /// Null or empty on either side is never a match, even when both sides are empty.
        /// </summary>
        public static bool Matches(string text, string pattern, bool ignoreCase = true)
        {
            if (String.IsNullOrEmpty(text) || String.IsNullOrEmpty(pattern))
                return false;

            if (ignoreCase)
            {
                return text.ToLower() == pattern.ToLower();
            }
            else
            {
                return text == pattern;
            }
        }

        /// <summary>
        /// Unlike HtmlUtil.Summarize, null gives "" and a maxLength of 0 means no limit;
        /// "abcdefghij" with 8 gives "abcde...".
        /// </summary>
        public static string Summarize(string text, int maxLength)
        {
            if (String.IsNullOrEmpty(text))
                return "";
            if (maxLength != 0 && text.Length > maxLength)
            {
                return text.Substring(0, maxLength - 3) + "...";
            }
            else
                return text;
        }

        public static string StripFormatting(string text, bool stripHTML = false)     //  Strips common formatting characters but NOT HTML!
        {       
            string summary;

            if (String.IsNullOrEmpty(text))
                return "";

            summary = text.Replace("\n", " ");
            summary = summary.Replace("\r", String.Empty);
            summary = summary.Replace("\t", " ");

            // Covers "</h1>" to "</h6>". Closing block tags become spaces so words from adjacent
            // blocks stay apart once the tags are stripped.
            for (int i = 1; i < 7; i++)
            {
                summary = summary.Replace($"</h{i}>", " ");
            }
            summary = summary.Replace("</p>", " ");
            summary = summary.Replace("</td>", " ");
            summary = summary.Replace("</li>", " ");

            if (stripHTML)                      //  However, if they set the flag...
            {
                summary = HtmlUtil.StripTags(summary);
            }

            return (summary);
        }

        /// <summary>
        /// Null or empty text returns defaultText untouched, with no case change, stripping or
        /// truncation.
        /// </summary>
        public static string ValueOrDefault(string text, string defaultText = "", StringCaseConversion conversion = StringCaseConversion.None,
             int maxLength = 0, bool stripFormatting = false, bool stripHTML = false)
        {
            string result = "";
            if (String.IsNullOrEmpty(text))
                return defaultText;

            switch (conversion)
            {
                case StringCaseConversion.ToUpperCase:
                    {
                        result = text.ToUpper();
                    }
                    break;
                case StringCaseConversion.ToLowerCase:
                    {
                        result = text.ToLower();
                    }
                    break;
                case StringCaseConversion.ToTitleCase:
                    {
                        try
                        {
                            // Title casing uses the en-US rules, and .NET's ToTitleCase leaves
                            // words in all capitals as they are, so "hello WORLD" becomes "Hello
                            // WORLD".
                            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;
                            result = textInfo.ToTitleCase(text);   // Convert to Title Case
                        }
                        catch
                        {
                            result = text;
                        }
                    }
                    break;
                default:
                    {
                        result = text;
                    }
                    break;
            }

            // stripHTML is passed on when formatting is stripped and applied on its own otherwise.
            if (stripFormatting)
            {
                result = StripFormatting(result, stripHTML);
            }
            else if (stripHTML)
            {
                result = HtmlUtil.StripTags(result);
            }

            //  Truncate, if needed
            return (Summarize(result, maxLength));
        }
    }
}
