/*
 * Location categories numbered implicitly in declaration order, from Unknown = 0 to Worldwide =
 * 14.
 */
namespace DORLALIA.Helpers.Enums;

public enum TimeZoneLocation
{
    Unknown,
    Africa,
    Antarctica,
    Asia,
    Atlantic,
    Australia,
    Caribbean,
    CentralAmerica,
    Europe,
    IndianOcean,
    Military,
    NorthAmerica,
    Pacific,
    SouthAmerica,
    Worldwide
}
