/*
 * Keeps a date as raw, unparsed text beside its timezone kind and name.
 */
namespace DORLALIA.Models.Common;

public class DateWithTimezone
{
  public string date { get; set; }
  public int timezone_type { get; set; }
  public string timezone { get; set; }
}
