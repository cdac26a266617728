/*
 * Frame options numbered implicitly from Normal = 0 to Rounded = 3.
 */
namespace DORLALIA.Helpers.Enums;

public enum RoundedFrameOptions
{
    Normal,
    Top,
    Bottom,
    Rounded
}
