/*
 * Coordinate formats, from DecimalDegrees = 0 to DegreesMinutesSeconds = 2.
 */
namespace DORLALIA.Helpers.Enums;

public enum CoordinateFormat
{
    DecimalDegrees,
    DegreesDecimalMinutes,
    DegreesMinutesSeconds
}
