using DORLALIA.Helpers.Notifications;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DORLALIA.Helpers.Utility
{
    /// <summary>
    /// Input checks for contact fields. Every regex has a timeout, and a timeout counts as invalid.
    /// </summary>
    public static class Validators
    {

        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return false;
            try
            {
                // Normalize the domain
                email = Regex.Replace(email, @"(@)(.+)$", DomainMapper,
                                      RegexOptions.None, TimeSpan.FromMilliseconds(200));


                // Examines the domain part of the email and normalizes it. Using IDN mapping to convert the domain to punycode
                // If it matches then the domain is a valid unicode domain.
                static string DomainMapper(Match match)
                {
                    // IdnMapping class with default property values.
                    var idn = new IdnMapping();

                    string domainName = idn.GetAscii(match.Groups[2].Value);

                    return match.Groups[1].Value + domainName;
                }
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }

            try
            {
                // This only checks the basic shape: a local part, an @, and a domain that contains
                // a dot, with no whitespace or extra @.
                return Regex.IsMatch(email,
                    @"^[^@\s]+@[^@\s]+\.[^@\s]+$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        public static bool IsValidPhoneNumber(string phoneNumber)      //  Accept North American and international numbers, with common punctuation
        {
            if (string.IsNullOrWhiteSpace(phoneNumber))
                return false;
            try
            {
                // The first pattern matches 10-digit North American numbers with an optional +1.
                // The second matches international forms with an optional extension. The
                // non-short-circuit "|" always runs both patterns.
                return Regex.IsMatch(phoneNumber,
                    @"^(?:\+1)?\s?\(?\d{3}\)?[-.\s]?\d{3}[-.\s]?\d{4}$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250))
                    |
                    Regex.IsMatch(phoneNumber,
                    @"^((\+\d{1,3}(-| )?\(?\d\)?(-| )?\d{1,5})|(\(?\d{2,6}\)?))(-| )?(\d{3,4})(-| )?(\d{4})(( x| ext)\d{1,5}){0,1}$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }
    }
}
