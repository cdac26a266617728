/*
 * Build kinds numbered implicitly: Debug = 0, AdHoc = 1, Release = 2.
 */
namespace DORLALIA.Helpers.Enums;

public enum BuildType
{
    Debug,
    AdHoc,
    Release
}
