/*
 * Turns optional dates into display text. The nullable overloads resolve a concrete value with
 * ValueOrDefault and pass it to the non-nullable overloads. Those overloads catch any exception
 * and return the current date instead.
 */
using DORLALIA.Helpers.Extensions;
using DORLALIA.Helpers.Enums;

namespace DORLALIA.Helpers.Utility;

public class DateTimeUtils
{
  /// <summary>
  /// Returns a non-nullable datetime value or a default value, if value is null.
  /// </summary>
  public static DateTime ValueOrDefault(DateTime? value, DateTime? defaultValue = null)
  {
    // Falls back in order: the value, then the caller's default, then the current local time, so
    // two nulls give DateTime.Now.
    if (!value.HasValue)
    {
      if (!defaultValue.HasValue)
      {
        return DateTime.Now;
      }
      else
      {
        return defaultValue.Value;
      }
    }
    else
    {
      return value.Value;
    }
  }

  public static string FormatDateTimeAsTimeElapsed(DateTime? value, DateTime? defaultValue = null)
  {
    DateTime date = ValueOrDefault(value, defaultValue);
    return FormatDateTimeAsTimeElapsed(date);
  }

  public static string FormatDateTimeAsTimeElapsed(DateTime value)
  {
    try
    {
      return value.AsTimeAgo();
    }
    catch
    {
      return DateTime.Now.ToString("MMMM dd, yyyy");
    }
  }

  public static string FormatDateTime(DateTime? value, DateTime? defaultValue = null)
  {
    DateTime date = ValueOrDefault(value, defaultValue);
    return FormatDateTime(date);
  }

  public static string FormatDateTime(DateTime value)
  {
    try
    {
      // Full month name, two-digit day and four-digit year, then a 12-hour time with AM/PM and a
      // zone abbreviation; names and designators follow the current culture.
      string date = value.ToString("MMMM dd, yyyy") + " - ";
      date += value.ToString("hh:mm tt") + " ";
      date += value.ToTimeZoneAbbreviation(TimeZoneLocation.NorthAmerica);

      // UtcNow minus the value in UTC, so a local time is not skewed by the UTC offset.
      TimeSpan elapsed = DateTime.UtcNow.Subtract(value.ToUniversalTime());
      // TotalDays is fractional, so eight days back gives 8 > 7 and the elapsed form replaces the
      // full text, while exactly seven days keeps it.
      if (elapsed.TotalDays > 7)
      {
        date = FormatDateTimeAsTimeElapsed(value);
      }

      return date;
    }
    catch
    {
      return DateTime.Now.ToString("MMMM dd, yyyy");
    }
  }

  public static string FormattedDate(DateTime? value, string defaultValue = "")
  {
    // A null value returns the caller's text, empty unless one is given; FormattedTime follows the
    // same rule.
    if (!value.HasValue)
    {
      return defaultValue;
    }

    return value?.ToString("MMMM dd, yyyy");
  }

  public static string FormattedTime(DateTime? value, string defaultValue = "")
  {
    if (!value.HasValue)
    {
      return defaultValue;
    }

    return value?.ToString("hh:mm tt");
  }
}
