/*
 * Holds a start and end time; nothing checks that start precedes end.
 */
using System.Text.Json.Serialization;

namespace DORLALIA.Models.Common;

public class DateRange
{
  public DateTime start { get; set; }
  public DateTime end { get; set; }
}
